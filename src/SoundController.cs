/*
 * Keeps one music player alive across scene loads. The first instance becomes the static sc and
 * survives loads, and any later instance destroys its own object. Other scripts assign and play
 * the named clips through its AudioSource.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController sc;

    public AudioSource audioSource;
    public AudioClip a;
    public AudioClip stretchedA;
    public AudioClip stretchedB;
    public AudioClip b;
    public AudioClip bossB;
    public AudioClip bossC;
    public AudioClip teleport;
    public AudioClip wush;
    public AudioClip dummyR;
    public AudioClip dummy;

    void Awake()
    {
        if(sc != null)
        {
            Destroy(gameObject);
        }
        else
        {
            sc = this;
            DontDestroyOnLoad(gameObject);
        }

        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
