/*
 * Fires once, when the player's collider comes within 0.35 units of this object's collider. With
 * no text it invokes the named GameController method after 1.5 s. Otherwise it shows text followed
 * by moreText and passes the method name on for when the dialogue ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchSceneOnEnter : MonoBehaviour
{
    private Collider2D coll;
    public string text = "";
    public List<string> moreText = new List<string>();
    public string TargetGameControllerCommand = "";
    public bool triggered = false;
    // Start is called before the first frame update
    void Start()
    {
        coll = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (coll.Distance(PlayerCharacterController.pcc.GetComponent<Collider2D>()).distance <= 0.35f && !triggered)
        {
            if (text == "" || text == null)
            {
                if(TargetGameControllerCommand != "" && TargetGameControllerCommand != null)
                {
                    GameController.gc.Invoke(TargetGameControllerCommand, 1.5f);
                }
            }
            else
            {
                // TextBoxController keeps the list it is given and removes pages from it, so
                // working on a copy leaves moreText intact.
                List<string> textAndMoreText = new List<string>(moreText);
                textAndMoreText.Insert(0,text);

                TextBoxController.tbc.WriteText(textAndMoreText, TargetGameControllerCommand);
            }

            triggered = true;
        }
    }
}
