/*
 * Registers itself as the static instance on Awake so other code can reach it, and shows or hides
 * the assigned menu object through SetActiveMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CMMenuController : MonoBehaviour
{
    public static CMMenuController instance;
    public GameObject cmMenu;
    [Header("LevelBar")]
    [Space(15)]
    public InputField lvlInputField;
    public int targetLvl;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void SetActiveMenu(bool state)
    {
        cmMenu.SetActive(state);

    }
}
