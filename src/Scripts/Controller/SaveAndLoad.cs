/*
 * Compares the stored SavedVersion with the running one (a first run stores none, so no change),
 * can wipe PlayerPrefs and the ES3 save file, and loads Save.
 */
using UnityEngine;

public class SaveAndLoad : MonoBehaviour
{
    public string savedVersion;

    public void LoadResetData()
    {
        savedVersion = PlayerPrefs.GetString("SavedVersion", Application.version);
    }

    public bool CheckVersion()
    {
        return savedVersion != Application.version;
    }

    public void ResetData()
    {
        PlayerPrefs.DeleteAll();
        ES3.DeleteFile("SaveFile.es3");
    }

    public void LoadState()
    {
        Save.Load();
    }
}
