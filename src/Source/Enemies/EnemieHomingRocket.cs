/*
 * Declares the EnemieHomingRocket component, which has no members.
 */
using UnityEngine;

public class EnemieHomingRocket : MonoBehaviour
{
}
