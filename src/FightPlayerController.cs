using UnityEngine;

/// <summary>
/// Player in a boss fight. Update turns raw input into a target point inside the arena and
/// FixedUpdate steers toward it, so releasing the keys drifts the player back to the arena centre.
/// </summary>
public class FightPlayerController : MonoBehaviour {

    public float lengthX;
    public float lengthY;
    [SerializeField]
    private float speed = 7.5f;
    public float invulnerability = 1f;

    private Vector3 targetPos;

    public static FightPlayerController fpc;

    private void Awake()
    {
        fpc = this;
    }

    // Start is called before the first frame update
    void Start() {
        // Read in Start rather than Awake so FightDeltoid.fd has been assigned by its own Awake.
        lengthX = FightDeltoid.fd.LengthX;
        lengthY = FightDeltoid.fd.LengthY;
    }

    // Update is called once per frame
    void Update() {
        // get input
        targetPos = new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0);
        
        // should be normalized, but that would be a pain so instead we clip it at 1 total length
        if (targetPos.sqrMagnitude > 0.01f) {
            // Dividing by |x|+|y| puts diagonals on the diamond edge, e.g. input (1,1) becomes
            // (0.5,0.5), matching the diamond-shaped arena instead of a circle.
            targetPos = new Vector3(targetPos.x / (Mathf.Abs(targetPos.x) + Mathf.Abs(targetPos.y)), targetPos.y / (Mathf.Abs(targetPos.x) + Mathf.Abs(targetPos.y)), 0);
        }
        // turn it into an actual target position
        targetPos = new Vector3(targetPos.x * lengthX + FightDeltoid.fd.transform.position.x, targetPos.y * lengthY + FightDeltoid.fd.transform.position.y, 0);

        // Counts down without a floor; a hit is accepted only once this is below zero.
        invulnerability -= Time.deltaTime;
    }

    // fixed update when we want to move!
    void FixedUpdate() {
        Vector3 movement = targetPos - transform.position;
        // Far from the target the step is full speed; within 0.95 units it shrinks with distance,
        // which eases the player in instead of overshooting.
        if (movement.magnitude > 0.95f) {
            movement.Normalize();
        }
        transform.position += movement * Time.fixedDeltaTime * speed;
    }

    // if we got hit :(
    private void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Enemy" && invulnerability < 0f) {
            FightController.fc.PlayerHit();
            // An enemy object with the head's name is never destroyed, so it keeps hurting on
            // later contacts.
            invulnerability = 1f;

            // if it was the head we don't want to destroy it
            if (col.gameObject.name != "youHead") {
                Destroy(col.gameObject);
            }
        } else if (col.gameObject.tag == "Attack") {
            FightController.fc.PlayerAttack();

            Destroy(col.gameObject);
        }
    }
}
