/*
 * Spawns a floating text through GameController once. It fires at Start when triggerOnSpawn is
 * set, or else the first time the player's collider touches or overlaps this one (distance zero or
 * less). The text appears 0.5 units above the object, with literal backslash-n turned into line
 * breaks.
 */
using UnityEngine;

public class TextOnEnter : MonoBehaviour
{
    private Collider2D coll;
    public bool triggered = false;
    public string TextToSpawn = "";
    public float TextDuration = 10;
    public Color color = Color.gray;
    public bool triggerOnSpawn = false;
    // Start is called before the first frame update
    void Start()
    {
        coll = GetComponent<Collider2D>();

        if (triggerOnSpawn)
        {
            TriggerText();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!triggered)
        {
            if (coll.Distance(PlayerCharacterController.pcc.GetComponent<Collider2D>()).distance <= 0)
            {
                TriggerText();
            }
        }
    }

    private void TriggerText()
    {

        GameController.gc.CreateTextAnimation(transform.position + Vector3.up * 0.5f, TextToSpawn.Replace("\\n", "\n"), TextDuration, color);

        triggered = true;

    }
}
