/*
 * Scrolls this renderer's material texture horizontally at `speed` per second of game time, from
 * `start`.
 */
using UnityEngine;

public class ParallaxBackground : MonoBehaviour {

    [SerializeField]
    public float speed = 0.5f;
    [SerializeField]
    public float start = 0f; //Offset value
    private Vector2 offset = new Vector2(0f, 0f);

    void Update()
    {
        offset.x = start + Time.time * speed;
        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }
}
