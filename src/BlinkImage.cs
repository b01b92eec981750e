/*
 * Makes a UI Image blink by flipping its alpha between fully clear and fully opaque each time a
 * countdown expires.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkImage : MonoBehaviour
{
    public float timer = 0.25f;
    public float startTimer;

    void Start()
    {
        // Stores the inspector interval so each cycle restarts at the same length.
        startTimer = timer;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if(timer < 0)
        {
            Color color = transform.GetComponent<Image>().color;
            // Alpha at or above 0.5 becomes 0 and anything below becomes 1, so partial alphas
            // settle into the on/off cycle.
            transform.GetComponent<Image>().color = new Color(color.r, color.g, color.b, color.a >= 0.5f ? 0 : 1);
            timer = startTimer;
        }
    }
}
