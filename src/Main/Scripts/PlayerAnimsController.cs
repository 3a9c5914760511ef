/*
 * Declares the PlayerAnimsController component, which has no members.
 */
using UnityEngine;

public class PlayerAnimsController : MonoBehaviour
{
}
