/*
 * Plays one-shot effects loaded from Music/<Name> in Resources through this object's AudioSource,
 * reached through the Instance set in Awake.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public static MusicController Instance;

    private AudioSource _AudioSource;

    private void Awake()
    {
        Instance = this;
        _AudioSource = GetComponent<AudioSource>();
    }

    public void PlayMusicEff(string Name)
    {
        _AudioSource.PlayOneShot(Resources.Load<AudioClip>(string.Format("Music/{0}", Name)));
    }
}
