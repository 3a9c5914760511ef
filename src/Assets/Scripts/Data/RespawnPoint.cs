/*
 * Shows the point only while its hexaCode is no greater than the saved code passed in.
 */
using UnityEngine;

public class RespawnPoint : MonoBehaviour
{
    public Room reqRoom;
    public int hexaCode;

    public void ActivatePoint(int savedCode)
    {
        gameObject.SetActive(hexaCode <= savedCode);
    }
}
