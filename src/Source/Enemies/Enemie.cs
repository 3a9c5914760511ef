using UnityEngine;

public class Enemie : MonoBehaviour
{
    public bool debugControlls;
    public SkinnedMeshRenderer[] renderers;
    public EnemieData enemieData;
    public EnemieController enemieController;
    public EnemieAnims enemieAnims;
    public EnemieHealth enemieHealth;
    public Transform enemieMushTrail;
    public LootData lootData;
    public EnemieGun enemieGun;
    public EnemieHomingRocket enemieHomingRocket;

    public void DisableEnemie()
    {
        foreach (SkinnedMeshRenderer meshRenderer in renderers)
        {
            meshRenderer.enabled = false;
        }
        enemieController.enabled = false;
    }

    public void EnableEnemie()
    {
        foreach (SkinnedMeshRenderer meshRenderer in renderers)
        {
            meshRenderer.enabled = true;
        }
        enemieController.enabled = true;
    }

    public void OnDequeued()
    {
        gameObject.SetActive(true);
    }

    public void OnQueued()
    {
        gameObject.SetActive(false);
    }
}
