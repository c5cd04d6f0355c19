using UnityEngine;

public class Checker : MonoBehaviour
{
    private SystemGame canvas;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged "System" that has a SystemGame component, or every later score
        // update fails.
        canvas = GameObject.FindGameObjectWithTag("System").GetComponent<SystemGame>();  
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Adds one point each time the player enters this trigger.
        if (collision.CompareTag("Player"))
        {
            canvas.score += 1;
        }
    }
}
