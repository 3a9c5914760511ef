/*
 * Declares the EnemieGun component, which has no members.
 */
using UnityEngine;

public class EnemieGun : MonoBehaviour
{
}
