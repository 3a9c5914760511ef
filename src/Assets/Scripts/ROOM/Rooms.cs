/*
 * Holds the Room components that are direct children and drives them as a group. In play mode,
 * Init runs each room's Init right away if Save is loaded. Otherwise it waits for Save.onDataLoad.
 * Outside play mode, Init instead rebuilds roomsArray from the hierarchy. The Update methods
 * forward to every room in roomsArray.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rooms : MonoBehaviour
{
    public Room[] roomsArray;

    public void Init()
    {
        if (Application.isPlaying)
        {
            if (Save.isLoaded)
            {
                InitRooms();
            }
            else
            {
                Save.onDataLoad += InitRooms;
            }
        }
        else
        {
            WriteRooms();
        }
    }

    private void WriteRooms()
    {
        List<Room> rooms = new List<Room>();
        Transform[] transforms = GetComponentsInChildren<Transform>();
        foreach (Transform roomTr in transforms)
        {
            // GetComponentsInChildren also returns this object and all deeper descendants, so this
            // filter keeps only direct children.
            if(roomTr.parent != transform)
            {
                continue;
            }

            Room room = roomTr.GetComponent<Room>();
            if(room != null )
            {
                rooms.Add(room);
            }
        }
        roomsArray = rooms.ToArray();
    }

    private void InitRooms()
    {
        for(int i=0;i<roomsArray.Length;i++)
        {
            roomsArray[i].Init();
        }
    }

    public void UpdateAllOpeners()
    {
        for (int i = 0; i < roomsArray.Length; i++)
        {
            roomsArray[i].UpdateOpeners();
        }
    }

    public void UpdateAllSpawnOnStart()
    {
        for (int i = 0; i < roomsArray.Length; i++)
        {
            roomsArray[i].UpdateAllSpawnOnStart();
        }
    }
}
