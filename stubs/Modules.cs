// Stands in for the Unity engine's UI and scene loading, and is not it.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        // Empties the scene and hands the index to the builder.
        public static void LoadScene(int index)
        {
            Engine.Objects.Clear();
            Engine.waits.Clear();
            Engine.destroys.Clear();
            Engine.scene = index;
            // Builds at once, unlike Unity, which finishes the load in the next frame.
            Engine.Builder(index);
        }

        public static Scene GetActiveScene() => new Scene(Engine.scene);
    }
}
