using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the scene's sound effects by clip name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource audioSource;
    public List<AudioClip> clips = new List<AudioClip>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// An unknown name plays nothing.
    /// </summary>
    public void PlaySound(string name)
    {
        AudioClip clip = clips.Find(x => x.name == name);
        if (clip != null) audioSource.PlayOneShot(clip);
    }
}
