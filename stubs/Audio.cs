// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener: records of what was played; nothing is heard.
namespace UnityEngine;

public class AudioClip : Object { public float length { get; set; } }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float pitch = 1f, spatialBlend, maxDistance = 500f;
    public int playCount { get; private set; }
    public void Play() => playCount++;
}

public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; }
