/*
 * Reuses GameObjects per ObjectPoolingType: spawning reactivates an inactive object from the
 * matching pool, or else instantiates the pool's prefab and adds it. Deactivating an object
 * returns it to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZzzObjectPoolManager : MonoBehaviour
{
    public ObjectPool[] pools;

    public GameObject SpawnPooledObject(ObjectPoolingType type, Vector3 position, Quaternion rotation)
    {
        // If no pool has this type, Array.Find returns null and the next line throws a
        // NullReferenceException.
        ObjectPool pool = Array.Find(pools, p => p.type == type);
        GameObject obj = pool.objects.Find(o => !o.activeSelf);
        if (obj == null)
        {
            obj = Instantiate(pool.prefab);
            pool.objects.Add(obj);
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    [Serializable]
    public class ObjectPool
    {
        public ObjectPoolingType type;
        public GameObject prefab;
        public List<GameObject> objects = new List<GameObject>();
    }

    public enum ObjectPoolingType
    {
        Coin,
        Gem,
        Key,
    }
}
