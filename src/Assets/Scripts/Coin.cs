/*
 * Collects a coin once when the player enters its trigger: it plays the sound, destroys itself
 * after half a second and adds one to PlayerController.coin.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private AudioSource sound;
    private int coin;

    [HideInInspector]
    private bool took = false;
    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("hit");
        if (collision.CompareTag("Player") && !took)
        {
            // Set first so that repeat triggers during the half second before destruction add
            // nothing.
            took = true;
            sound.Play();
            Destroy(gameObject,0.5f);
            collision.GetComponent<PlayerController>().coin += 1;
        }
    }
}
