/*
 * Keeps a single game controller alive across scene loads and runs startup. Awake sets the global
 * volume from the stored sound preference and loads reset data through SaveAndLoad. The Start
 * coroutine then shows the loading menu, resets data if the version check asks for it, waits a few
 * frames, restores Time.timeScale, loads saved state, hides the menu and sets started.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public TextMeshProUGUI fpsText;
    public int targetFPS;

    [Space(15)]    public GameObject loadingMenu;

    [Space(15)] public bool started;
    public bool loaded;

    public static GameController instance;

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else Destroy(gameObject);

        // Sound is on only when the stored value is exactly 1; a missing key reads as 0, so sound
        // starts muted.
        if (PlayerPrefs.GetInt("SoundPref") == 1) AudioListener.volume = 1f;
        else AudioListener.volume = 0f;

        GetComponent<SaveAndLoad>().LoadResetData();
    }

    private IEnumerator Start()
    {
        loadingMenu.SetActive(true);
        CheckResetData();
        // Four empty frames pass between the version check and loading the saved state.
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        Time.timeScale = 1;
        GetComponent<SaveAndLoad>().LoadState();

        yield return null;
        loadingMenu.SetActive(false);
        started = true;
    }

    private void CheckResetData()
    {
        // The current version is written whether or not data was reset, so the next launch
        // compares against this build.
        if (GetComponent<SaveAndLoad>().CheckVersion()) GetComponent<SaveAndLoad>().ResetData();
        SaveVersion();
    }

    public void SaveVersion()
    {
        PlayerPrefs.SetString("SavedVersion",Application.version);
        PlayerPrefs.Save();
    }

    private void Update()
    {
    }

    public void StartGame()
    {
        loaded = true;
    }

    private IEnumerator FPSRoutine()
    {
        while (true)
        {
            // Uses unscaled time, so Time.timeScale has no effect; e.g. a 0.016 s frame gives
            // 62.5, shown as FPS: 62.
            float fps = 1 / Time.unscaledDeltaTime;
            fpsText.text = string.Format("FPS: {0}", Mathf.FloorToInt(fps));

            yield return new WaitForSecondsRealtime(0.1f);
        }
    }

    public void Leave() => SceneManager.LoadScene("MainMenu");

    public void Restart() => SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    public void LoadPlay() => SceneManager.LoadScene("Game");
}
