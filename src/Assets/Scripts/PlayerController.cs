/*
 * Game-scene player: each physics step it turns every ten coins into a three-second shield, kills
 * the player below y -1.3 or when it hits an Obstacle, jumps on autopilot until the first touch
 * and checks skin unlocks. TouchTracking is the tap handler that ends autopilot, starts the
 * spawner and jumps. Start takes the UI audio, the spawner and SystemGame from the object tagged
 * System.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : Player
{
    private AudioSource sound;
    private AudioSource audioUI;
    private Rigidbody2D rb;
    private ObstacleSpawner spawner;
    private SystemGame canvas;
    private CapsuleCollider2D collider;

    [HideInInspector]
    public int coin;

    [HideInInspector]
    private bool autoPilot = true;
    [HideInInspector]
    private bool bonus = false;

    public GameObject shield;
    public GameObject[] skins;

    // Start is called before the first frame update
    void Start()
    {
        collider = GetComponent<CapsuleCollider2D>();
        sound = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody2D>();
        audioUI = GameObject.FindGameObjectWithTag("System").GetComponent<AudioSource>();
        spawner = GameObject.FindGameObjectWithTag("System").GetComponent<ObstacleSpawner>();   
        canvas = GameObject.FindGameObjectWithTag("System").GetComponent<SystemGame>();
        SetSkin(skins);
    }

    private void FixedUpdate()
    {
        // coin is reset to 0 right after this, so the tenth coin starts one Bonus.
        if (coin % 10 == 0 && coin != 0)
        {
            StartCoroutine(Bonus());
            coin = 0;
        }

        if (transform.position.y < -1.3)
        {
            Death(sound,canvas.deathPanel,canvas.scoreText);   
        }

        if (autoPilot)
        {
            AutoJump(rb);
        }

        Skins(canvas,skins);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Obstacle")
        {
            Death(sound, canvas.deathPanel, canvas.scoreText);
        }
    }

    private IEnumerator Bonus()
    {
        bonus = true;
        shield.SetActive(true);
        // A trigger collider raises no OnCollisionEnter2D, so obstacles cannot kill the player
        // while the shield is up.
        collider.isTrigger = true;
        yield return new WaitForSeconds(3);
        bonus = false;
        shield.SetActive(false);
        collider.isTrigger = false;
    }

    public void TouchTracking()
    {
        // Ignored after Death, so a dead player cannot jump or restart the spawner.
        if (!isDead)
        {
            autoPilot = false;
            // The touch prompt is hidden on the first tap only.
            if (canvas.touchImage.activeSelf)
            {
                canvas.touchImage.SetActive(false);
                spawner.isWork = true;
            }

            spawner.isWork = true;
            rb.velocity = Vector2.up * jumpStrength;
            sound.Play();
        }
        
    }
}
