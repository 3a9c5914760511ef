/*
 * Scene singleton that restores the saved world index from PlayerPrefs in Start and then runs
 * Initer.Init; AddLvl advances and saves the index, wrapping it to 0 at worldsCount.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
    [Space(15), Header("Statistics")]
    public int worldNum;
    public int worldsCount;
    public World currentWorld;

    public static LevelController instance;

    private void Awake()
    {
        if (instance == null) instance = this;
        else Destroy(gameObject);
    }

    private void Start()
    {
        LoadLvl();
        InitWorld();
    }

    private void LoadLvl()
    {
        if (PlayerPrefs.HasKey("CurrentLvl"))
            worldNum = PlayerPrefs.GetInt("CurrentLvl");
    }

    private void SaveLvl()
    {
        PlayerPrefs.SetInt("CurrentLvl", worldNum);
    }

    private void InitWorld()
    {
        GetComponent<Initer>().Init();
    }

    public void AddLvl()
    {
        worldNum++;
        SaveLvl();

        // e.g. worldsCount 3: index 2 becomes 3, is saved, then wraps to 0 and is saved again.
        if (worldNum >= worldsCount)
        {
            worldNum = 0;
            SaveLvl();
        }
    }
}
