using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Starts fading at 2 seconds in, then loads mainScene at 5.5 s, giving the fade time to finish.
/// </summary>
public class LoadSceneAfterDelay : MonoBehaviour {

    public float delay = 5.5f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        delay -= Time.deltaTime;

        if (delay < 3.5f)
        {
            Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
        }

        if (delay < 0)
        {
            SceneManager.LoadScene("mainScene");
        }
	}
}
