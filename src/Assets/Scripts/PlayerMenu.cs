using UnityEngine;

public class PlayerMenu : Player
{
    private Rigidbody2D rb;
    public GameObject[] skins;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        SetSkin(skins);
        // The menu player has no touch input, so it always auto-jumps.
        AutoJump(rb);
    }
}
