/*
 * Moves a projectile in a straight line and removes it once it is far from the camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// World units per second. It is set by FightController.CreateBullet after instantiation.
    /// </summary>
    public Vector3 moveDirection;

    void Start()
    {
    }

    void Update()
    {
        Vector3 playerPos = Camera.main.transform.position;
        // Uses the main camera as the reference. Past 35 units the bullet is destroyed, so
        // off-screen shots do not pile up.
        if ((playerPos - transform.position).magnitude > 35)
            Destroy(gameObject);
    }

    /// <summary>
    /// Moves on the fixed timestep, so speed does not depend on frame rate.
    /// </summary>
    void FixedUpdate()
    {
        transform.position += Time.fixedDeltaTime * moveDirection;
    }
}
