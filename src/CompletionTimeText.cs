/*
 * Writes the total game time, taken from GameController, into a UI Text once when the object
 * starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CompletionTimeText : MonoBehaviour
{
    void Start()
    {
        // Seconds become a TimeSpan and are printed in its default string form, with hours,
        // minutes, seconds and a fraction.
        transform.GetComponent<Text>().text = "Completion time: " + TimeSpan.FromSeconds(GameController.gc.gameTimer);
    }

    void Update()
    {
        
    }
}
