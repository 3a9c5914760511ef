/*
 * Serializable loot-drop settings: a minimum drop count, a dropped flag, and nested DropLoots
 * holding prefabs and ZzzObjectPoolManager pool types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DropLootSettings
{
    public int minDropLootCount;
    public bool dropped;
    public DropLoots dropLoots;

    [Serializable]
    public class DropLoots
    {
        public GameObject[] objects;
        public ZzzObjectPoolManager.ObjectPoolingType objectPoolType;
        public List<ZzzObjectPoolManager.ObjectPoolingType> objectList;
    }
}
