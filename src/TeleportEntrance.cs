/*
 * Teleports the player when they come within 0.25 units of this collider. It freezes movement,
 * optionally invokes a GameController method, and hands GameController the destination and this
 * entrance. It then schedules TeleportPlayerTo either after a 2.01 s delay or when an optional
 * text closes. FinishTeleport applies this entrance's camera zoom, background and star colors and
 * lets the player move again.
 */
using UnityEngine;

public class TeleportEntrance : MonoBehaviour
{
    private Collider2D coll;
    public bool triggered = false;
    public string text;
    public string GameControllerCommandOnEnter = "";
    public Vector3 teleportPosition;
    public float timer = 2.8f;
    public float cameraZoom = 8;
    public Color cameraBackground = Color.black;
    public Color starsBackground = Color.white;
    // Start is called before the first frame update
    void Start()
    {
        coll = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // After firing, timer is set to 3 and counts down only while the text box is hidden. The
        // entrance can fire again about 3 s after any dialogue closes if the player is still in
        // range.
        if (triggered && TextBoxController.tbc.hidden)
        {
            timer -= Time.deltaTime;
            if(timer < 0)
            {
                triggered = false;
            }
        }

        if (coll.Distance(PlayerCharacterController.pcc.GetComponent<Collider2D>()).distance <= 0.25f && !triggered)
        {
            PlayerCharacterController.pcc.canMove = false;

            if(GameControllerCommandOnEnter != "" && GameControllerCommandOnEnter != null)
            {
                GameController.gc.Invoke(GameControllerCommandOnEnter, 0.1f);
            }

            if(text == "" || text == null)
            {
                GameController.gc.teleportPosition = teleportPosition;
                GameController.gc.usedTeleporter = this;
                GameController.gc.Invoke("TeleportPlayerTo", 2.01f);
                // Sets the camera's vision blocker target alpha to 1 while the 2.01 s delay runs.
                Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1;
                
            }
            else
            {
                GameController.gc.teleportPosition = teleportPosition;
                GameController.gc.usedTeleporter = this;
                TextBoxController.tbc.WriteText(text.Replace("\\n","\n"), "TeleportPlayerTo");
            }

            triggered = true;
            timer = 3;
        }
    }

    public void FinishTeleport()
    {
        Camera.main.GetComponent<CameraBehavior>().targetZoom = cameraZoom;

        Camera.main.backgroundColor = cameraBackground;

        // Starts at child 1, so the camera's first child keeps its color. Each later child needs a
        // SpriteRenderer.
        for(int i = 1; i < Camera.main.transform.childCount; i++)
        {
            Camera.main.transform.GetChild(i).GetComponent<SpriteRenderer>().color = starsBackground;
        }
        PlayerCharacterController.pcc.canMove = true;
    }
}
