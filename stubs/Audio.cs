// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener: records of what was played; nothing is heard.
using System.Collections.Generic;
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples, channels = 1, frequency = 44100;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
        public bool loop, mute, playOnAwake = true;
        [NoCopy] bool playing; [NoCopy] double started;
        /// <summary>Clips passed to PlayOneShot, in order (host readback).</summary>
        [NoCopy] public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public int playCount { get; private set; }
        public bool isPlaying => playing && clip != null && (loop || (Time.timeAsDouble - started) * pitch < clip.length);
        public float time { get => isPlaying ? (float)(Time.timeAsDouble - started) % clip.length : 0f; set => started = Time.timeAsDouble - value; }
        public void Play() { playing = true; started = Time.timeAsDouble; playCount++; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { Play(); started += delay; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void UnPause() => playing = true;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            var g = new GameObject("One shot audio"); g.transform.position = position;
            var s = g.AddComponent<AudioSource>(); s.clip = clip; s.volume = volume; s.Play();
            Destroy(g, clip != null ? clip.length : 0f);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
