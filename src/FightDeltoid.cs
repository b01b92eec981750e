/*
 * Computes fixed anchor points across the fight area's sprite once in Awake. Fight scripts read
 * them through the static fd to place attacks and aim bullets.
 */
using UnityEngine;

public class FightDeltoid : MonoBehaviour
{
    public static FightDeltoid fd;
    public float LengthX;
    public float LengthY;
    public Vector3 Top, Right, Left, Bot, Mid, TopLeft, TopRight, BotLeft, BotRight;

    void Awake()
    {
        fd = this;

        // Takes 0.425 of the sprite's world bounds, keeping the anchor points inside the visible
        // area.
        LengthX = GetComponent<SpriteRenderer>().bounds.size.x * 0.425f;
        LengthY = GetComponent<SpriteRenderer>().bounds.size.y * 0.425f;

        Mid = transform.position;
        // Edge points sit at 0.98 of the length and diagonals at 0.49. For example, a width of 10
        // gives LengthX 4.25, so Right is 4.165 from the center and TopLeft's x is -2.0825.
        // Positions are captured once, so moving the object later does not update them.
        Top = transform.position + new Vector3(0, LengthY * 0.98f);
        Bot = transform.position + new Vector3(0, -LengthY * 0.98f);
        Right = transform.position + new Vector3(LengthX * 0.98f, 0);
        Left = transform.position + new Vector3(-LengthX * 0.98f, 0);
        TopLeft = transform.position + new Vector3(-LengthX * 0.49f, LengthY * 0.49f);
        TopRight = transform.position + new Vector3(LengthX * 0.49f, LengthY * 0.49f);
        BotLeft = transform.position + new Vector3(-LengthX * 0.49f, -LengthY * 0.49f);
        BotRight = transform.position + new Vector3(LengthX * 0.49f, -LengthY * 0.49f);
    }

    void Update()
    {
        
    }
}
