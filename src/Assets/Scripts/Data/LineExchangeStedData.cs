using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public struct LineExchangeStedData
{
    public LootDropArea lootDropArea;
    [Space(5)]
    public Transform linePointTransform;
    [Space(5)]
    public UnityEvent onEndLine;
}
