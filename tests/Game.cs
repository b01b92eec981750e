using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Starts the example's scenes, plays them as a player would and reads what they show.</summary>
public static class Game
{
    public static void StartAt(string scene)
    {
        Scenes.Start();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    public static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Play(command);
        }
    }

    public static GameObject Find(string name) => Engine.Active().Find(o => o.name == name);

    public static int Count(string name) => Engine.Active().FindAll(o => o.name == name).Count;

    public static bool Shows(string text) => Engine.Active().Exists(o => o.GetComponent<Text>()?.text == text);

    /// <summary>The text of the named object, or of its child that holds one.</summary>
    public static string Text(string name)
    {
        GameObject shown = Find(name);
        if (shown.GetComponent<Text>() == null)
        {
            shown = Engine.Active().Find(o => o.transform.parent == shown.transform && o.GetComponent<Text>() != null);
        }
        return shown.GetComponent<Text>().text;
    }

    /// <summary>Waits for each page of the text box to be typed out and presses E on it.</summary>
    public static void ReadText()
    {
        for (int pages = 0; !TextBoxController.tbc.hidden && pages < 10; pages++)
        {
            Play("wait 4", "press E");
        }
    }

    /// <summary>
    /// Plays the fight until its scene ends, steering onto each attack marker, with the
    /// invulnerability a tester sets in the inspector.
    /// </summary>
    public static void WinFight()
    {
        string fight = Scene;
        FightPlayerController.fpc.invulnerability = 1000;
        for (int frames = 0; Scene == fight && frames < 60 * 200; frames++)
        {
            GameObject marker = Find("Attack(Clone)");
            Vector3 to = marker == null ? Vector3.zero : marker.transform.position - FightDeltoid.fd.Mid;
            Input.SetKey(KeyCode.D, to.x > 0.5f);
            Input.SetKey(KeyCode.A, to.x < -0.5f);
            Input.SetKey(KeyCode.W, to.y > 0.5f);
            Input.SetKey(KeyCode.S, to.y < -0.5f);
            Engine.Frame();
        }
        Play("hold W+A+S+D 0", "wait 0.1");
    }
}
