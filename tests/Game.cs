using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Starts the example's scenes and reads what they show.</summary>
public static class Game
{
    public static void StartAt(string scene)
    {
        Scenes.Start();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static GameObject Find(string name) => Engine.Active().Find(o => o.name == name);

    /// <summary>The text of the named object or of its Text child.</summary>
    public static string Text(string name)
    {
        GameObject shown = Find(name);
        return (shown.GetComponent<Text>() ?? shown.transform.GetChild(shown.transform.childCount - 1).GetComponent<Text>()).text;
    }
}
