/*
 * A single controller that persists across scene loads and holds the game's progress flags, timers
 * and pending transition data. A fight starts through a GoTo*Fight method, which darkens the view,
 * saves the player's main-world position and loads the fight scene by Invoke after a delay.
 * FinishFight later invokes ReturnToMainWorld, which sets loadedMainWorld; InitializeMainWorld
 * acts only while that flag is set, applies the stored song, text, colours and enemy swaps, then
 * puts the player back. Update runs the play timer, the room-loop countdown and the double-press
 * Escape quit.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController gc;

    public GameObject textAnimation;

    /// <summary>
    /// Written by each GoTo*Fight from the player's position and restored by InitializeMainWorld,
    /// so the player returns to where the fight began.
    /// </summary>
    public Vector3 previousMainWorldPosition = new Vector3(-4, 0, 0);
    /// <summary>
    /// Color takes 0 to 1 channels, so the 0-255 values are divided by 255.
    /// </summary>
    public Color cameraBackgroundOnLoad = new Color(20 / 255f, 27 / 255f, 38 / 255f, 1);
    public Color starColorOnLoad = Color.white;

    public bool dummyDead = false;
    public bool brainDead = false;
    public bool heartDead = false;

    public bool moonFound = false;
    public bool sunFound = false;
    public bool soulDead = false;

    public string nextScene;

    public bool loadedMainWorld = false;

    public List<string> nextLoadText;
    public AudioClip nextLoadSong;

    public TeleportEntrance usedTeleporter;

    public Vector3 teleportPosition;
    public Vector3 doorTeleportPosition;
    public Vector3 finalRoomTeleportPosition;

    /// <summary>
    /// Set to 2 on each Escape press; a second press while it is still positive, within 2 seconds,
    /// quits.
    /// </summary>
    public float escTimer = 0;

    /// <summary>
    /// Only counts down while roomLoop is on and the text box is hidden, so reading text pauses it.
    /// </summary>
    public float countDown = 40;
    public bool roomLoop = false;
    /// <summary>
    /// Steps 0 to 4 through the room-loop messages; each step fires once because its check requires
    /// the current phase.
    /// </summary>
    public int roomLoopPhase = 0;

    public float gameTimer = 0;
    public bool stopTimer = false;

    void Awake()
    {

        // A second copy, such as one placed in a reloaded scene, removes itself so the first
        // instance and its flags survive.
        if (gc != null)
        {
            Destroy(gameObject);
            return;
        }

        gc = this;

        // Keeps this object, and everything stored on it, alive when SceneManager loads a new
        // scene.
        DontDestroyOnLoad(this.gameObject);


    }

    void Start()
    {
        // Centres the camera on the player when one exists; z of -10 keeps the camera in front of
        // the 2D scene.
        if (PlayerCharacterController.pcc != null)
        {
            Camera.main.transform.position = new Vector3(PlayerCharacterController.pcc.transform.position.x, PlayerCharacterController.pcc.transform.position.y, -10);
        }
        // Starts the default track only if nothing is already playing, so music carries on across
        // loads.
        if (!SoundController.sc.audioSource.isPlaying)
        {
            SoundController.sc.audioSource.clip = SoundController.sc.stretchedA;
            SoundController.sc.audioSource.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // update game timer!
        if (!stopTimer)
        {
            gameTimer += Time.deltaTime;
        }

        if (roomLoop && TextBoxController.tbc.hidden)
        {
            countDown -= Time.deltaTime;

            // With countDown starting at 40, the first message appears after 15 seconds of hidden
            // text box, the others at 10 and 5 seconds left.
            if (countDown < 25 && roomLoopPhase == 0)
            {
                TextBoxController.tbc.WriteText(new List<string>() {"Deeper."});
                roomLoopPhase += 1;
            }
            if (countDown < 10 && roomLoopPhase == 1)
            {
                TextBoxController.tbc.WriteText(new List<string>() { "Deeper.", "Deeper." });
                roomLoopPhase += 1;
            }
            if (countDown < 5 && roomLoopPhase == 2)
            {
                TextBoxController.tbc.WriteText(new List<string>() { "Deeper.", "Deeper.", "Deeper." });
                roomLoopPhase += 1;
            }
            if (countDown < 0 && roomLoopPhase == 3)
            {
                PlayerCharacterController.pcc.canMove = false;
                Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
                // The teleport runs 1.85 seconds later and reads teleportPosition then, so setting
                // it on the next line still takes effect.
                gc.Invoke("TeleportPlayerTo", 1.85f);
                teleportPosition = finalRoomTeleportPosition;
                roomLoopPhase += 1;
            }
        }

        escTimer -= Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (escTimer > 0)
            {
                Application.Quit();
                Debug.Log("Quitting Game");
            }
            escTimer = 2;
        }
    }

    /// <summary>
    /// Applies stored state after the main scene reloads.
    /// </summary>
    public void InitializeMainWorld()
    {
        // dont go through with this if we're not supposed to go through with this
        if (!loadedMainWorld)
        {
            return;
        }

        // create any text animation waiting to play
        if (nextLoadText != null && nextLoadText.Count > 0 && nextLoadText[0] != "")
        {
            TextBoxController.tbc.WriteText(nextLoadText);
        }

        // change the song if we need to
        if (nextLoadSong != null)
        {
            SoundController.sc.audioSource.clip = nextLoadSong;
            SoundController.sc.audioSource.Play();
        }
        else
        {
            SoundController.sc.audioSource.Stop();
        }
        // Both are cleared so a later return with nothing set stops the music and shows no text.
        nextLoadSong = null;
        nextLoadText = null;



        // do the fancy camera background changes idk
        Camera.main.backgroundColor = cameraBackgroundOnLoad;
        // do rip all the stars
        for (int i = 1; i < Camera.main.transform.childCount; i++)
        {
            Camera.main.transform.GetChild(i).GetComponent<SpriteRenderer>().color = starColorOnLoad;
        }



        // try to change enemies
        if (dummyDead)
        {
            EnemyController.ec.dummy.SetActive(false);
            EnemyController.ec.dummyBroken.SetActive(true);
        }

        if (brainDead)
        {
            EnemyController.ec.brain.SetActive(false);
            EnemyController.ec.moon.SetActive(true);
        }

        if (heartDead)
        {
            EnemyController.ec.fridge.SetActive(false);
            EnemyController.ec.fridgeOpen.SetActive(true);
            EnemyController.ec.sun.SetActive(true);
        }

        // The door opens only when both the heart and brain fights are won.
        if (heartDead && brainDead)
        {
            EnemyController.ec.door.SetActive(false);
            EnemyController.ec.doorOpen.SetActive(true);
        }

        if (soulDead)
        {
            EnemyController.ec.soul.SetActive(false);
            EnemyController.ec.bed.SetActive(true);
        }

        // place player where they were supposed to be!!
        teleportPosition = previousMainWorldPosition;
        TeleportPlayerTo();
        // Cleared so a later main-scene load that does not come from ReturnToMainWorld skips this
        // setup.
        loadedMainWorld = false;

    }

    public void CreateTextAnimation(Vector3 position, string text, float duration, Color color)
    {
        var newText = Instantiate(textAnimation, position, Quaternion.identity);
        newText.GetComponent<TextAnimation>().duration = duration;
        // Fades fully over the duration: a 2 second text fades at 0.5 per second.
        newText.GetComponent<TextAnimation>().fadeOutSpeed = 1f / duration;
        newText.GetComponent<TextAnimation>().text = text;
        newText.GetComponent<TextAnimation>().color = color;
    }


    public void FinishFight()
    {
        Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
        // Called by name, so renaming ReturnToMainWorld breaks this delayed call; the 1.5 seconds
        // give the fade time to finish.
        gc.Invoke("ReturnToMainWorld", 1.5f);
    }

    public void ReturnToMainWorld()
    {
        SceneManager.LoadScene("mainScene");
        // The flag is set after requesting the load; the new scene then needs InitializeMainWorld
        // to run for the stored state to apply.
        loadedMainWorld = true;
    }

    public void GoToDummyFight()
    {
        Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
        nextScene = "dummyFightScene";
        gc.Invoke("GoToScene", 1.5f);

        previousMainWorldPosition = PlayerCharacterController.pcc.transform.position;
    }

    public void GoToBrainFight()
    {
        Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
        nextScene = "brainFightScene";
        gc.Invoke("GoToScene", 1.5f);

        previousMainWorldPosition = PlayerCharacterController.pcc.transform.position;
    }

    public void GoToHeartFight()
    {
        // The fridge swaps to open at once, before the fade and the scene change.
        EnemyController.ec.fridge.SetActive(false);
        EnemyController.ec.fridgeOpen.SetActive(true);

        Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
        nextScene = "heartFightScene";
        gc.Invoke("GoToScene", 1.85f);

        previousMainWorldPosition = PlayerCharacterController.pcc.transform.position;
    }

    public void GoToSoulFight()
    {
        Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
        nextScene = "soulFightScene";
        gc.Invoke("GoToScene", 1.85f);

        previousMainWorldPosition = PlayerCharacterController.pcc.transform.position;
    }

    public void GoToYouFight()
    {
        Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
        nextScene = "youFightScene";
        gc.Invoke("GoToScene", 1.85f);

        previousMainWorldPosition = PlayerCharacterController.pcc.transform.position;
    }

    public void DoorEntered()
    {
        teleportPosition = doorTeleportPosition;
        Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
        // Uses the same delayed teleport as the room loop, with the door target chosen here.
        gc.Invoke("TeleportPlayerTo", 2.01f);

        SoundController.sc.audioSource.clip = SoundController.sc.b;
        SoundController.sc.audioSource.Play();
    }

    public void RoomEntered()
    {
        
    }

    public void StartRoomLoop()
    {
        roomLoop = true;
    }


    /// <summary>
    /// Moves player and camera to teleportPosition, gives control back and clears the vision
    /// blocker.
    /// </summary>
    public void TeleportPlayerTo()
    {


        PlayerCharacterController.pcc.transform.position = teleportPosition;
        PlayerCharacterController.pcc.canMove = true;
        Camera.main.transform.position = new Vector3(teleportPosition.x, teleportPosition.y, -10);

        Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 0f;


        // A teleporter that started this move is told it finished and then forgotten, so it is
        // finished only once.
        if (usedTeleporter != null)
        {
            usedTeleporter.FinishTeleport();
            usedTeleporter = null;
        }
    }

    public void GoToScene()
    {
        // Does nothing if no scene was chosen.
        if (nextScene != null)
        {
            SceneManager.LoadScene(nextScene);
        }
    }

    // AND WE'RE DONE OMGOMGOMGOMG
    public void EndGame()
    {
        // Stops the play timer before loading the end scene, so gameTimer keeps the final time.
        stopTimer = true;
        SceneManager.LoadScene("endScene");
    }
}
