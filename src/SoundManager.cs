/*
 * Keeps one SoundManager across scene loads, holds three serialized effect clips, and plays a clip
 * through the AudioSource on the same object unless GameManager reports muted.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; private set; }

    public AudioClip shieldOn;
    public AudioClip die;
    public AudioClip dieArm;

    AudioSource source;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        // GetComponent finds nothing if the AudioSource is missing when Awake runs, and source
        // stays null.
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the clip once, unless the game is muted.
    /// </summary>
    public void PlaySfx(AudioClip clip)
    {
        if (!GameManager.Instance.IsMuted())
        {
            source.PlayOneShot(clip);
        }
    }
}
