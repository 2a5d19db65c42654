/*
 * Plays one looping clip at a time on this object's AudioSource, looked up by key in
 * AudioDB.LoadedAudio.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    AudioSource source;

    void Awake()
    {
        if (AudioManager.instance == null)
            AudioManager.instance = this;
    }

    void Start()
    {
        // Cached in Start, so PlayAudio needs Start to have run first.
        source = this.GetComponent<AudioSource>();
    }

    public void PlayAudio(string Key)
    {
        // The as cast gives null when the loaded object is not an AudioClip.
        AudioClip clip = AudioDB.LoadedAudio.Load(Key) as AudioClip;

        source.clip = clip;
        source.loop = true;
        source.Play();
    }

    public void StopAudio()
    {
        source.Pause();
    }
}
