/*
 * Moves an object at a constant speed through its waypoints in order. It drops each waypoint once
 * it comes within 0.125 units of it. It destroys itself after the last waypoint, or once it is
 * more than 35 units from the main camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetsBullet : MonoBehaviour
{
    public float speed = 1;
    public List<Vector3> targets;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if((Camera.main.transform.position - transform.position).magnitude > 35)
        {
            Destroy(gameObject);
        }
    }

    private void FixedUpdate()
    {
        // targets must hold at least one point when FixedUpdate first runs, because element 0 is
        // read unconditionally.
        Vector3 direction = targets[0] - transform.position;
        if(direction.magnitude < 0.125)
        {
            targets.RemoveAt(0);
            if(targets.Count == 0)
            {
                Destroy(gameObject);
            }
            else
            {
                direction = targets[0] - transform.position;
            }
        }
        direction.Normalize();
        transform.position += Time.fixedDeltaTime * direction * speed;
    }
}
