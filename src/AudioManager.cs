/*
 * Plays the clip at index clipID on a throwaway AudioSource object, which is destroyed once the
 * clip has finished playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip[] clips;

    public AudioClip PlayOneShot(int clipID, Vector3 position, Transform parent, float maxDistance, float pitch)
    {
        AudioClip clip = clips[clipID];
        AudioSource source = new GameObject(clip.name).AddComponent<AudioSource>();
        source.transform.parent = parent;
        source.transform.position = position;
        source.spatialBlend = maxDistance > 0f ? 1f : 0f;
        source.maxDistance = maxDistance;
        source.pitch = pitch;
        source.clip = clip;
        source.Play();
        // Play time scales with pitch: a 2 s clip at pitch 2 lasts 1 s.
        Destroy(source.gameObject, clip.length / pitch);
        return clip;
    }
}
