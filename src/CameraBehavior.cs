/*
 * Drives the main camera. It fades a vision-blocking overlay toward a target alpha, follows a
 * target in the XY plane, and eases the orthographic size toward a target zoom. Update handles the
 * fade. FixedUpdate handles the follow and zoom, both at fixed speeds rather than interpolation.
 */
using UnityEngine;

public class CameraBehavior : MonoBehaviour
{
    public GameObject followTarget;

    /// <summary>
    /// The orthographic size the camera moves toward at 1 unit per second.
    /// </summary>
    public float targetZoom = 5f;

    /// <summary>
    /// The overlay's alpha now and the alpha it fades toward, both in the 0 to 1 range.
    /// </summary>
    public float CurrentVisionBlockerAlpha;
    public float TargetVisionBlockerAlpha;
    SpriteRenderer visionBlocker;

    void Start()
    {
        // Expects the overlay sprite as the first child of this object. Its alpha starts at
        // CurrentVisionBlockerAlpha.
        visionBlocker = transform.GetChild(0).GetComponent<SpriteRenderer>();
        visionBlocker.color = new Color(visionBlocker.color.r, visionBlocker.color.g, visionBlocker.color.b, CurrentVisionBlockerAlpha);
    }

    void Update()
    {
        // Skips the fade when both values are already at 0, or both at 1.
        if (!(CurrentVisionBlockerAlpha <= 0 && TargetVisionBlockerAlpha <= 0))
        {
            if (!(CurrentVisionBlockerAlpha >= 1 && TargetVisionBlockerAlpha >= 1))
            {
                // Steps 0.5 per second toward the target and clamps to 0 to 1. For example, a fade
                // from 0 to 1 takes 2 seconds.
                CurrentVisionBlockerAlpha = Mathf.Clamp01(CurrentVisionBlockerAlpha + Mathf.Sign(TargetVisionBlockerAlpha - CurrentVisionBlockerAlpha) * (Time.deltaTime * 0.5f));
                visionBlocker.color = new Color(visionBlocker.color.r, visionBlocker.color.g, visionBlocker.color.b, CurrentVisionBlockerAlpha);
            }
        }
    }

    void FixedUpdate()
    {
        if (followTarget != null)
        {
            // Keeps the camera's own z, so only the x and y offset is followed.
            Vector3 toTarget = new Vector3(followTarget.transform.position.x, followTarget.transform.position.y, Camera.main.transform.position.z) - Camera.main.transform.position;
            // A squared distance of 0.1, about 0.32 units, is a dead zone in which the camera does
            // not move.
            if (toTarget.sqrMagnitude > 0.1f)
            {
                // Beyond a squared distance of 0.5, the direction is normalized, which caps speed
                // at 2 units per second. Closer in, speed is proportional to the offset, so the
                // camera slows down as it arrives.
                if(toTarget.sqrMagnitude > 0.5f)
                    toTarget.Normalize();
                Camera.main.transform.position += toTarget * Time.fixedDeltaTime * 2;
            }
        }

        // Changes size linearly, and the 0.01 tolerance stops it once it gets close. For example,
        // moving from 5 to 7 takes about 2 seconds.
        if (Mathf.Abs(targetZoom - Camera.main.orthographicSize) > 0.01f)
        {
            float dir = Mathf.Sign(targetZoom - Camera.main.orthographicSize);
            Camera.main.orthographicSize += dir * Time.fixedDeltaTime;
        }
    }
}
