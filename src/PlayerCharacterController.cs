/*
 * Reads raw movement input each frame and turns it into a Rigidbody2D velocity on each physics
 * step, choosing which sprites show for the facing. Update only samples the axes, or zeroes them
 * when canMove is false, and FixedUpdate uses the stored values. Other components set canMove to
 * lock the player. A static reference set in Awake lets other scripts reach this player.
 */
using UnityEngine;

public class PlayerCharacterController : MonoBehaviour
{
    /// <summary>
    /// Holds the most recent instance. Other components use it to freeze movement and to measure
    /// distance to the player's collider.
    /// </summary>
    public static PlayerCharacterController pcc;
    public float runSpeed = 2f;
    public bool canMove = true;
    private Rigidbody2D body;

    float horizontal;
    float vertical;
    /// <summary>
    /// Scales horizontal movement on diagonal input.
    /// </summary>
    float moveLimiter = 0.7f;

    void Awake()
    {
        pcc = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        body=GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

        if (canMove)
        {
            horizontal = Input.GetAxisRaw("Horizontal");
            vertical = Input.GetAxisRaw("Vertical");
        }
        else
        {
            horizontal = 0;
            vertical = 0;
        }

    }

    void FixedUpdate()
    {
        // Diagonal input scales only the horizontal axis by moveLimiter.
        if (horizontal != 0 && vertical != 0)
        {
            // Example: input (1, 1) with runSpeed 2 gives a velocity of (1.4, 2).
            horizontal *= moveLimiter;
        }

        body.velocity = new Vector2(horizontal * runSpeed, vertical * runSpeed);

        // Pure horizontal movement flips the body and child 0 sprites, shows child 0 and hides
        // child 1. Diagonal input falls through to the vertical branches: up hides both children
        // and down shows only child 1. With no input the sprites stay as they were.
        if (horizontal < 0 && vertical==0)
        {
            transform.GetComponent<SpriteRenderer>().flipX = true;
            transform.GetChild(0).GetComponent<SpriteRenderer>().flipX = true;
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
            transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
        }else if(horizontal > 0 && vertical == 0)
        {
            transform.GetComponent<SpriteRenderer>().flipX = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().flipX = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

        }else if (vertical > 0)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

        }
        else if (vertical < 0)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}
