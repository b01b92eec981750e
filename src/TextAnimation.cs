/*
 * Floats a text label upward, fades it, and destroys the object when duration runs out. Each frame
 * it rewrites child 0's UI Text with text and color. It lowers the alpha by fadeOutSpeed per
 * second from the label's current alpha, so the alpha of the color field is ignored.
 */
using UnityEngine;

public class TextAnimation : MonoBehaviour
{
    public float duration = 1;
    public float upSpeed = 0.1f;
    public float fadeOutSpeed = 1;
    public Color color = new Color(0, 0, 0);
    public string text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        duration -= Time.deltaTime;

        if(duration < 0)
        {
            Destroy(gameObject);
        }

        Color currentColor = transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().color;

        transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = text;
        transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().color = new Color(color.r,color.g,color.b, currentColor.a - Time.deltaTime * fadeOutSpeed);




        transform.Translate(0,upSpeed * Time.deltaTime, 0);
    }
}
