/*
 * Declares the PlayerHat component, which has no members.
 */
using UnityEngine;

public class PlayerHat : MonoBehaviour
{
}
