/*
 * Aims a laser from the `from` object toward the laser's spawn point, stretches it to length 20,
 * shrinks its width in the last 0.15 seconds and then destroys it.
 */
using UnityEngine;

public class LazerScript : MonoBehaviour {

    public float duration = 1.25f;
    private bool dead;
    public GameObject from;

	// Use this for initialization
	void Start () {
        // Saved before the move below, while the position is still the spawn point; `from` must be
        // assigned before Start runs.
        Vector3 forward = new Vector3(transform.position.x, transform.position.y, from.transform.position.z - 0.5f);

        transform.position = new Vector3(from.transform.position.x, from.transform.position.y, from.transform.position.z - 0.5f);
        transform.localScale = new Vector3(transform.localScale.x, 20, 1);
        // The up vector points toward the saved point, so the stretched local y axis lies along
        // the line from `from` to the spawn point.
        transform.LookAt(transform.position + Vector3.forward, forward - transform.position);
    }
	
	// Update is called once per frame
	void Update () {
        duration -= Time.deltaTime;

        if (duration < 0.15f)
        {
            transform.localScale = new Vector3(transform.localScale.x - Time.deltaTime * 6.6f, 1, 1);
        }

        if (duration < 0f && !dead)
        {
            dead = true;
            Destroy(gameObject);
        }
	}
}
