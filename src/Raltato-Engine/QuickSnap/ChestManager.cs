using System.Collections.Generic;
using UnityEngine;

public class ChestManager : MonoBehaviour
{
    public List<Chest> allChests = new List<Chest>();
    public string worldChestsId;
    public string separator = "_";
    public int maxActiveChests;
}
