/*
 * Plays a spawn-in animation on an attack object and arms its collider once a countdown runs out.
 * Start narrows the sprite and disables the collider. Update then widens it until the countdown
 * ends and enables the collider from that point on.
 */
using UnityEngine;

public class AttackScript : MonoBehaviour
{
    public float duration = 0.55f;
    public GameObject toSpawnOnDeath;
    bool dead = false;
    void Start()
    {
        // Shrinks width by a fixed 0.75. For example, a prefab width of 1 starts at 0.25.
        transform.localScale = new Vector3(transform.localScale.x - 0.75f, transform.localScale.y, 1);
        GetComponent<Collider2D>().enabled = false;
    }

    void Update()
    {
        duration -= Time.deltaTime;
        // Fast growth at 2.3 per second while time remains. From 0.25, width reaches 1 after about
        // 0.33 seconds, within the default 0.55. After that, the slow branch grows both axes until
        // width reaches 1.2.
        if (duration > 0 && transform.localScale.x < 1)
            transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * 2.3f, transform.localScale.y, 1);
        else if(transform.localScale.x < 1.2f)
            transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * 0.025f, transform.localScale.y + Time.deltaTime * 0.025f, 1);

        // The check runs every frame once the countdown is below zero, so the collider stays
        // enabled from then on.
        if (duration < 0 && !dead)
        {
            GetComponent<Collider2D>().enabled = true;
        }
    }
}
