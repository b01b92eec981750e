/*
 * Turns one typed line into held keys and played frames, and renders what the game shows as text.
 * Play reaches the engine only through Input.SetKey, Engine.Run and Engine.Frame, so the scripts
 * see a key only in the frames played while it is held. Screen reads the active objects, the main
 * camera and the SoundController. It prints one summary line, then the visible texts, the
 * colliders and any fight warnings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the typed commands (wait S, hold KEYS S, press KEY) and tells what the screen shows.
/// </summary>
public static class Host
{
    public static void Play(string command)
    {
        // Runs of spaces are dropped, so a blank or space-only line yields no words and does
        // nothing.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                // Engine.Run rounds the seconds to whole 1/60 s frames, so "wait 0.5" plays 30
                // frames.
                Engine.Run(Seconds(words[1]));
                break;
            case "hold":
                Hold(words[1], true);
                Engine.Run(Seconds(words[2]));
                Hold(words[1], false);
                break;
            case "press":
                Hold(words[1], true);
                // One frame is enough for GetKeyDown, since SetKey marks the key as down and the
                // down set is cleared only at the end of that frame.
                Engine.Frame();
                Hold(words[1], false);
                break;
            default:
                throw new ArgumentException("unknown command: " + command);
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse as a half whatever the machine's locale.
    /// </summary>
    static float Seconds(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Hold(string keys, bool held)
    {
        // Keys are joined by plus signs, as in "W+D"; Enum.Parse ignores case, so "w+d" works too,
        // and an unknown name throws.
        foreach (string key in keys.Split('+'))
        {
            Input.SetKey(Enum.Parse<KeyCode>(key, true), held);
        }
    }

    public static string Screen()
    {
        var lines = new List<string>();
        AudioSource music = SoundController.sc.audioSource;
        List<GameObject> active = Engine.Active();
        GameObject player = active.Find(o => o.name == "player");
        Camera camera = Camera.main;
        Color background = camera.backgroundColor;
        // Zoom is the camera's orthographic size, and a scene with no active object named player,
        // such as the intro, prints "-" for it.
        lines.Add(string.Format(CultureInfo.InvariantCulture, "time {0:0.00}  scene {1}  player {2}  music {3}  dark {4:0.00}  background ({5:0.00}, {6:0.00}, {7:0.00})  zoom {8:0.##}",
            Time.time, SceneManager.GetActiveScene().name, player == null ? "-" : player.transform.position.ToString(), music.isPlaying ? music.clip.name : "-",
            camera.GetComponent<CameraBehavior>().CurrentVisionBlockerAlpha, background.r, background.g, background.b, camera.orthographicSize));
        foreach (GameObject shown in active)
        {
            Text text = shown.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "")
            {
                // A text is labelled by its parent's name, or by its own name when it has no
                // parent, and line breaks become " / " so each text stays on one line.
                lines.Add("  text (" + (shown.transform.parent ?? shown.transform).gameObject.name + "): " + text.text.Replace("\n", " / "));
            }
        }
        var touchable = new List<string>();
        foreach (GameObject shown in active)
        {
            Collider2D collider = shown.GetComponent<Collider2D>();
            // The player's own collider is left out, so the list holds only what the player could
            // touch.
            if (collider != null && collider.enabled && shown != player)
            {
                touchable.Add(shown.name + " " + shown.transform.position);
            }
        }
        lines.Add("  touch: " + string.Join(", ", touchable));
        List<GameObject> warnings = active.FindAll(o => o.GetComponent<FightWarning>() != null);
        if (warnings.Count > 0)
        {
            lines.Add("  warnings: " + string.Join(", ", warnings.ConvertAll(o => o.transform.position.ToString())));
        }
        return string.Join(Environment.NewLine, lines);
    }
}
