/*
 * Types dialogue pages one letter at a time and waits for E or Submit to advance. WriteText loads
 * a queue, TextQueueNext takes the next page, shows the box and freezes the player, and Update
 * adds letters on a timer. After the last page it invokes the stored GameController method, hides
 * the box and lets the player move. Child 0 holds the text being typed, and child 1 is shown once
 * a page is complete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextBoxController : MonoBehaviour
{
    public static TextBoxController tbc;

    private float timer=0.0125f;
    public float letterTimer = 0.065f;
    public string targetText;
    public List<string> targetTextQueue = new List<string>();
    public int textPos=0;
    public bool hidden = true;
    public string gameControllerFunctionOnTextEnd;

    void Awake()
    {
        tbc = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (hidden)
        {
            transform.gameObject.SetActive(false);

            
        }

        // A finished page shows child 1 and returns early, so nothing more is typed until input
        // moves to the next page or closes the box.
        if (textPos >= targetText.Length)
        {
            if(Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown("Submit"))
            {
                if (targetTextQueue.Count == 0)
                {
                    if(gameControllerFunctionOnTextEnd != null && gameControllerFunctionOnTextEnd != "")
                    {
                        GameController.gc.Invoke(gameControllerFunctionOnTextEnd, 0);
                    }

                    hidden = true;
                    PlayerCharacterController.pcc.canMove = true;
                    transform.gameObject.SetActive(false);

                    
                }
                else
                {
                    TextQueueNext();
                }
            }

            transform.GetChild(1).gameObject.SetActive(true);
            return;
        }
        transform.GetChild(1).gameObject.SetActive(false);

        timer -= Time.deltaTime;
        if (timer < 0)
        {
            transform.GetChild(0).GetComponent<Text>().text += targetText[textPos];
            // With letterTimer at 0.065, a newline waits 0.26 s, a period 0.1625 s and any other
            // character 0.065 s.
            if (targetText[textPos] == '\n') {
                timer = letterTimer * 4;
            }else if (targetText[textPos] == '.')
            {
                timer = letterTimer * 2.5f;
            }
            else
            {
                timer = letterTimer;
            }
            
            textPos++;
        }
    }

    public void WriteText(string text, string gameControllerFunction = null)
    {
        // Empty input returns before the callback is stored, so the previous callback and queue
        // stay as they were.
        if (text == null || text == "")
        {
            return;
        }
        targetTextQueue = new List<string>(new string[1] { text });

        gameControllerFunctionOnTextEnd = gameControllerFunction;

        TextQueueNext();
    }

    public void WriteText(List<string> textQueue, string gameControllerFunction = null)
    {
        if (textQueue == null || textQueue.Count < 1)
        {
            return;
        }
        // Keeps the caller's list and removes pages from it as they are shown.
        targetTextQueue = textQueue;

        gameControllerFunctionOnTextEnd = gameControllerFunction;

        TextQueueNext();
    }

    public void TextQueueNext()
    {
        transform.GetChild(0).GetComponent<Text>().text = "";
        // Turns literal backslash-n into line breaks. The queue must not be empty, which both
        // WriteText overloads and Update check before calling this.
        targetText = targetTextQueue[0].Replace("\\n", "\n");
        targetTextQueue.RemoveAt(0);
        textPos = 0;
        hidden = false;
        transform.gameObject.SetActive(true);
        PlayerCharacterController.pcc.canMove = false;

    }
}
