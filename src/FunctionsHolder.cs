/*
 * Picks a uniformly random element; the int Random.Range excludes Length, so indices stay valid.
 */
using UnityEngine;

public static class FunctionsHolder
{
    public static T GetRandomFromArray<T>(T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }
}
