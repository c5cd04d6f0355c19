using UnityEngine;

public class Checker : MonoBehaviour
{
    private SystemGame score;
    // Start is called before the first frame update
    void Start()
    {
        score = GameObject.FindGameObjectWithTag("System").GetComponent<SystemGame>();  
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            score.score += 1;
        }
    }
}
