/*
 * Shows a closed-door message once, when the player's collider comes close to this door's
 * collider.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour
{
    Collider2D coll;
    /// <summary>
    /// Set on the first approach. Nothing shown clears it, so the message appears only once per
    /// door instance.
    /// </summary>
    public bool triggered = false;

    void Start()
    {
        coll = GetComponent<Collider2D>();
    }

    void Update()
    {
        // ColliderDistance2D.distance is negative when the colliders overlap, so both touching and
        // coming within 0.25 units trigger the message.
        if(coll.Distance(PlayerCharacterController.pcc.GetComponent<Collider2D>()).distance <= 0.25f  && !triggered)
        {
            TextBoxController.tbc.WriteText("The door is closed.", null);
            triggered = true;
        }
    }
}
