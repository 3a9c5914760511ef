// Stand-in for Cinemachine 2.x: a virtual camera holding its lens; its pipeline (a Transposer and a Composer, on a child
// "cm" object as in Cinemachine) holds the offsets. The Unity camera is not driven.
using System;
using UnityEngine;
namespace Cinemachine;

[Serializable]
public struct LensSettings { public float FieldOfView; }

public class CinemachineVirtualCamera : MonoBehaviour
{
    public LensSettings m_Lens = new() { FieldOfView = 40f };
    public Transform m_ComponentOwner;
    public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
    {
        if (m_ComponentOwner == null)
        {
            var cm = new GameObject("cm"); cm.transform.SetParent(transform, false); m_ComponentOwner = cm.transform;
            cm.AddComponent<CinemachineTransposer>(); cm.AddComponent<CinemachineComposer>();
        }
        return m_ComponentOwner.GetComponent<T>();
    }
}

public abstract class CinemachineComponentBase : MonoBehaviour { }
public class CinemachineTransposer : CinemachineComponentBase { public Vector3 m_FollowOffset = new(0, 0, -10f); }
public class CinemachineComposer : CinemachineComponentBase { public Vector3 m_TrackedObjectOffset; }
