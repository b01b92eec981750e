using UnityEngine;

public class SpinObject : MonoBehaviour
{
    public float speed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates 90 degrees per second about z times speed; a negative speed spins the other way.
        transform.Rotate(new Vector3(0f, 0f, 90) * Time.deltaTime * speed);
    }
}
