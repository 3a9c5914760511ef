/*
 * Holds named audio sources; GetByName returns the first clip whose name matches exactly, or null
 * when none does, and play starts its source.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    [System.Serializable]
    public class SoundClip
    {
        public string name;
        public AudioSource source;

        public void play() => source.Play();
    }

    public static SoundController instance;

    public SoundClip[] sounds;

    private void Awake()
    {
        instance = this;
    }

    public SoundClip GetByName(string name) => System.Array.Find(sounds, x => x.name == name);
}
