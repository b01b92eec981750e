using UnityEngine;

/// <summary>
/// Jolts the camera by random offsets up to shakeAmount around where it rested, then puts it back
/// there once shakeDuration runs out.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float shakeAmount;
    public float shakeDuration;
    private Vector3 restPosition;

    public void ShakeCamera(float shakeAmount, float shakeDuration)
    {
        // A shake that starts during another keeps the first rest position, so the camera never
        // settles on an offset.
        if (this.shakeDuration <= 0)
        {
            restPosition = transform.position;
        }
        this.shakeAmount = shakeAmount;
        this.shakeDuration = shakeDuration;
    }

    // Update is called once per frame
    void Update()
    {
        if (shakeDuration <= 0)
        {
            return;
        }

        shakeDuration -= Time.deltaTime;
        if (shakeDuration > 0)
        {
            transform.position = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
        }
        else
        {
            transform.position = restPosition;
        }
    }
}
