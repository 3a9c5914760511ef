/*
 * Declares the EnemySpawnEye component, which has no members.
 */
using UnityEngine;

public class EnemySpawnEye : MonoBehaviour
{
}
