/*
 * Moves a sprite in local space at a constant speed and jumps it back by two sprite lengths after
 * it passes one length, so two copies can tile endlessly.
 */
using UnityEngine;

public class ParallaxEffect : MonoBehaviour
{
    public float parallaxSpeedX;
    public float parallaxSpeedY;

    private float lengthX;
    private float lengthY;
    private float startposX;
    private float startposY;

    private float offsetX;
    private float offsetY;

    // Use this for initialization
    void Start()
    {
        startposX = transform.localPosition.x;
        startposY = transform.localPosition.y;

        // These are world-space bounds, but they are compared with local positions below.
        lengthX = GetComponent<SpriteRenderer>().bounds.size.x;
        lengthY = GetComponent<SpriteRenderer>().bounds.size.y;
    }

    // Update is called once per frame
    void Update()
    {
        // With a length of 4, passing x = 4 subtracts 8, moving the sprite back to about -4;
        // movement in the negative direction never wraps.
        if (transform.localPosition.x > lengthX)
        {
            offsetX -= 2f * lengthX;
        }

        if (transform.localPosition.y > lengthY)
        {
            offsetY -= 2f * lengthY;
        }

        offsetX += parallaxSpeedX * Time.deltaTime;
        offsetY += parallaxSpeedY * Time.deltaTime;

        transform.localPosition = new Vector3(offsetX + startposX, offsetY + startposY, transform.localPosition.z);
    }
}
