using UnityEngine;

public class RespawnPoint : MonoBehaviour
{
    public Room reqRoom;
}
