/*
 * Volume lives in AudioListener.volume; the setter also stores it cast to int under SoundPref, so
 * 0.7 is stored as 0.
 */
using UnityEngine;

public static class Sound
{
    public static float vibroVolume = 1f;

    public static float soundVolume
    {
        get => AudioListener.volume;
        set
        {
            AudioListener.volume = value;
            PlayerPrefs.SetInt("SoundPref", (int)value);
        }
    }
}
