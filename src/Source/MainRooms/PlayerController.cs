/*
 * Awake stores this component in the static instance, alongside its RoomChecker reference.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    public RoomChecker playerRoomChecker;

    void Awake()
    {
        instance = this;
    }
}
