/*
 * Holds a chest list and settings in inspector fields; it defines no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChestManager : MonoBehaviour
{
    public List<Chest> allChests;
    public string worldChestsId;
    public string separator;
    public int maxActiveChests;
}
