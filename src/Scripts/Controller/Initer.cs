/*
 * Activates only the world chosen by LevelController.worldNum, makes it current and inits it, then
 * inits each upgrade; needs a LevelController on the same object.
 */
using UnityEngine;

public class Initer : MonoBehaviour
{
    public World[] worlds;
    public Upgrade[] upgrades;

    public void Init()
    {
        LevelController levelController = GetComponent<LevelController>();
        for (int i = 0; i < worlds.Length; i++)
        {
            worlds[i].gameObject.SetActive(i == levelController.worldNum);
        }
        levelController.currentWorld = worlds[levelController.worldNum];
        levelController.currentWorld.Init();

        foreach (Upgrade upgrade in upgrades)
        {
            upgrade.Init();
        }
    }
}
