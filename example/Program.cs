// Does the Unity player's part: builds the game's two scenes and plays typed lines frame by frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads standard input to its end, trims each line as one command and prints the screen that
    /// each command leaves.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Play(line.Trim()));
        }
    }

    public static void Start()
    {
        // The builder has to be set before loading, because LoadScene hands the scene index
        // straight to it. Scene 0 is the menu.
        Engine.Builder = Build;
        SceneManager.LoadScene(0);
    }

    // Does what a line says, steps a frame and returns the screen.
    public static string Play(string line)
    {
        var bird = Find("Bird");
        // A contact is held in this action and run inside the frame's step, after the bodies have
        // moved and before Update.
        Action contact = null;
        if (line.StartsWith("wait ") && float.TryParse(line[5..], CultureInfo.InvariantCulture, out var seconds))
        {
            // With the step at the end, this makes round(seconds / 0.02) frames. For example,
            // "wait 0.46" runs 22 frames here and one more below, 23 frames of 0.02 s. A wait
            // whose number doesn't parse matches no branch and steps a single frame.
            for (var i = 1; i < Math.Round(seconds / 0.02f); i++)
            {
                Engine.Step();
            }
        }
        else if (line == "tap")
        {
            // In the menu the bird has a PlayerMenu and no PlayerController, so a tap does nothing
            // there.
            bird.GetComponent<PlayerController>()?.TouchTracking();
        }
        else if (line is "gap" or "coin" or "pipe" && Find(line) is GameObject part)
        {
            // Find gives the first active part of that name, so the part of the oldest live
            // obstacle. The hidden prefabs never match. If no such part is active, no contact
            // happens.
            contact = () => Engine.Contact(bird, part);
        }
        else if ("Play Record NextSkin Pause Resume Restart GoToMenu".Split().Contains(line))
        {
            var system = GameObject.FindGameObjectWithTag("System").GetComponent<System_>();
            // GetMethod without flags sees only public methods, so a name the component lacks is
            // ignored.
            system.GetType().GetMethod(line)?.Invoke(system, null);
        }
        // Every line, known or not, ends by stepping one frame.
        Engine.Step(contact);
        // Lists active objects in the order they were made, with any Text shown as name=text,
        // giving a line like "scene 1: System TouchHint Score=0 ... height=0.00".
        var shown = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.name + (o.GetComponent<Text>() is Text t ? "=" + t.text : ""));
        // Restart and GoToMenu can load a scene and rebuild every object, so the bird found before
        // the command may be stale and is looked up again.
        var height = Find("Bird").transform.position.y.ToString("0.00", CultureInfo.InvariantCulture);
        return $"scene {SceneManager.GetActiveScene().buildIndex}: {string.Join(" ", shown)} height={height}";
    }

    /// <summary>
    /// Index 0 builds the menu and any other index builds the game. Objects are made in the order
    /// the screen lists them, and the tests match on that order.
    /// </summary>
    public static void Build(int scene)
    {
        if (scene == 0)
        {
            var menu = Make("System", null, typeof(SystemMenu), typeof(AudioSource)).GetComponent<SystemMenu>();
            menu.gameObject.tag = "System";
            menu.record = Hidden("RecordPanel");
            menu.recordText = Label("Record");
            var menuBird = Make("Bird", null, typeof(Rigidbody2D), typeof(PlayerMenu));
            menuBird.GetComponent<PlayerMenu>().skins = Skins(menuBird);
            return;
        }
        var system = Make("System", null, typeof(SystemGame), typeof(ObstacleSpawner), typeof(AudioSource));
        system.tag = "System";
        system.transform.position = new Vector3(3, -1.5f, 0);
        var game = system.GetComponent<SystemGame>();
        game.touchImage = Make("TouchHint");
        game.deathPanel = Hidden("DeathPanel");
        game.pausePanel = Hidden("PausePanel");
        game.newSkinMassage = Hidden("NewSkinMessage");
        game.scoreText = Hidden("Score", null, typeof(Text)).GetComponent<Text>();
        game.finalScore = Label("FinalScore", game.deathPanel);
        game.bestScore = Label("BestScore", game.deathPanel);
        var bird = Make("Bird", null, typeof(Rigidbody2D), typeof(AudioSource), typeof(CapsuleCollider2D), typeof(PlayerController));
        bird.tag = "Player";
        var player = bird.GetComponent<PlayerController>();
        player.shield = Hidden("Shield", bird);
        player.skins = Skins(bird);
        system.GetComponent<ObstacleSpawner>().obstacles = new[] { "Obstacle1", "Obstacle2", "Obstacle3" }.Select(Obstacle).ToArray();
    }

    // A prefab, outside play.
    static GameObject Obstacle(string name)
    {
        // The prefab is hidden, so it and its parts get no messages and Find skips them. The
        // copies Instantiate makes come out active.
        var obstacle = Hidden(name, null, typeof(ObstacleController));
        // The pipe's collider is solid, so touching it sends OnCollisionEnter2D. The gap and coin
        // colliders are triggers and send OnTriggerEnter2D. The bird's own collider is solid, so
        // the part alone decides which message is sent.
        Make("pipe", obstacle, typeof(Collider2D)).tag = "Obstacle";
        Make("gap", obstacle, typeof(Collider2D), typeof(Checker)).GetComponent<Collider2D>().isTrigger = true;
        Make("coin", obstacle, typeof(Collider2D), typeof(AudioSource), typeof(Coin)).GetComponent<Collider2D>().isTrigger = true;
        return obstacle;
    }

    /// <summary>
    /// Three skin objects are made as children of the bird, all active as made.
    /// </summary>
    static GameObject[] Skins(GameObject bird) => new[] { "Skin1", "Skin2", "Skin3" }.Select(name => Make(name, bird)).ToArray();

    static Text Label(string name, GameObject parent = null) => Make(name, parent, typeof(Text)).GetComponent<Text>();

    static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        // Components are created in the order given, which is the order they receive messages and
        // the order GetComponent searches.
        var made = new GameObject(name, components);
        // A null parent leaves the object at the root.
        made.transform.parent = parent?.transform;
        return made;
    }

    static GameObject Hidden(string name, GameObject parent = null, params Type[] components)
    {
        var made = Make(name, parent, components);
        // Because the object is hidden when made, its scripts get Start only once it is activated,
        // since a step starts only active scripts.
        made.SetActive(false);
        return made;
    }

    /// <summary>
    /// Returns null when no active object has the name; when several do, it returns the one made
    /// first.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
}
