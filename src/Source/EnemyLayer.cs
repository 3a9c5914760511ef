/*
 * Moves every object in layeredObjects onto the layer named SpawnLayer or EnemyLayer, resolving
 * the name for each object.
 */
using UnityEngine;

public class EnemyLayer : MonoBehaviour
{
    public GameObject[] layeredObjects;
    int[] layers;
    public void SetSpawnLayer()
    {
        SetLayers("SpawnLayer");
    }

    public void SetEnemyLayer()
    {
        SetLayers("EnemyLayer");
    }

    void SetLayers(string layerKey)
    {
        int lenth = layeredObjects.Length;
        for (int l = 0; l < lenth; l++)
        {
            GameObject gameObject = layeredObjects[l];
            gameObject.layer = LayerMask.NameToLayer(layerKey);
        }
    }
}
