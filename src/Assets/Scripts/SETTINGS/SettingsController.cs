/*
 * Keeps the sound and vibration toggles. Each toggle sets Sound's volume to 1 or 0, swaps its
 * button sprite and, once Save is loaded, is written to Save.data. LoadSettings runs when saved
 * data is available, either straight from Start or through Save.onDataLoad.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{
    [Header("SoundSettings")]
    public Image soundButtonImage;
    public Sprite aSoundSprite;
    public Sprite dSoundSprite;
    [Space(5)]
    public bool isSoundEnabled;

    [Header("SoundSettings")]
    [Space(15)]
    public Image vibroButtonImage;
    public Sprite aVibroSprite;
    public Sprite dVibroSprite;
    [Space(5)]
    public bool isVibroEnabled;

    public static SettingsController instance;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        if (Save.isLoaded)
        {
            LoadSettings();
        }
        else
        {
            Save.onDataLoad += LoadSettings;
        }
    }

    private void LoadSettings()
    {
        // Both flags are set opposite to the saved values because the Switch calls below flip them
        // back. Those calls also apply the volumes and sprites, and they write the same values
        // back to the save.
        isVibroEnabled = !Save.data.isVibroOn;
        isSoundEnabled = !Save.data.isSoundOn;
        SwitchVibroSettings();
        SwitchSoundSettings();
    }

    public void SwitchSoundSettings()
    {
        isSoundEnabled = !isSoundEnabled;
        if (isSoundEnabled)
        {
            Sound.soundVolume = 1;
        }
        else
        {
            Sound.soundVolume = 0;
        }
        UpdateUIs();

        // Before the save is loaded, only the volume and the button sprite change, and nothing is
        // stored.
        if (Save.isLoaded)
        {
            Save.data.isSoundOn = isSoundEnabled;
            Save.Write();
        }
    }

    public void SwitchVibroSettings()
    {
        isVibroEnabled = !isVibroEnabled;
        if (isVibroEnabled)
        {
            Sound.vibroVolume = 1;
        }
        else
        {
            Sound.vibroVolume = 0;
        }
        UpdateUIs();

        if (Save.isLoaded)
        {
            Save.data.isVibroOn = isVibroEnabled;
            Save.Write();
        }
    }

    private void UpdateUIs()
    {
        // Both sprites are refreshed on every switch, so either toggle keeps both buttons in step
        // with their flags.
        vibroButtonImage.sprite = isVibroEnabled ? aVibroSprite : dVibroSprite;
        soundButtonImage.sprite = isSoundEnabled ? aSoundSprite : dSoundSprite;
    }
}
