/*
 * Lets an explosion's collider hurt for 0.65 seconds and then disables it, without destroying the
 * object.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour
{
    public float duration = 0.65f;
    /// <summary>
    /// Keeps the collider from being disabled again on every later frame.
    /// </summary>
    public bool ended = false;

    void Start()
    {
        
    }

    void Update()
    {
        duration -= Time.deltaTime;
        if(duration < 0 && !ended)
        {
            ended = true;
            transform.GetComponent<Collider2D>().enabled = false;
        }
    }
}
