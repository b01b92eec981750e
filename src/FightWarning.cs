/*
 * Shows a shrinking warning marker that counts down `duration`, then destroys itself and
 * optionally spawns `toSpawnOnDeath` at its own position.
 */
using UnityEngine;

public class FightWarning : MonoBehaviour {

    public float duration = 1.25f;
    public GameObject toSpawnOnDeath;
    private bool dead;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        duration -= Time.deltaTime;

        // For the last 0.3 seconds only the width shrinks, at 3.3 per second, so the marker
        // collapses sideways just before it fires.
        if (duration < 0.3f)
        {
            transform.localScale = new Vector3(transform.localScale.x - Time.deltaTime * 3.3f, transform.localScale.y, 1);
        }
        else
        {
            transform.localScale = new Vector3(transform.localScale.x - Time.deltaTime * 0.1f, transform.localScale.y - Time.deltaTime * 0.1f, 1);
        }

        if (duration < 0f && !dead)
        {
            dead = true;
            // Destroy takes effect at the end of the frame, so the position read by Instantiate
            // below is still valid.
            Destroy(gameObject);

            if (toSpawnOnDeath != null)
            {
                Instantiate(toSpawnOnDeath, transform.position, Quaternion.identity);
            }
        }
	}
}
