// Stand-in for Cinemachine 2.x: a virtual camera holding lens, targets and priority; its pipeline (a Transposer and a
// Composer, on a child "cm" object as in Cinemachine) holds the offsets. The camera itself is not driven.
using System;
using UnityEngine;
namespace Cinemachine
{
    [Serializable]
    public struct LensSettings
    {
        public static LensSettings Default => new LensSettings { FieldOfView = 40f, OrthographicSize = 10f, NearClipPlane = 0.1f, FarClipPlane = 5000f };
        public float FieldOfView, OrthographicSize, NearClipPlane, FarClipPlane, Dutch;
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public int m_Priority = 10;
        public int Priority { get => m_Priority; set => m_Priority = value; }
        public abstract Transform Follow { get; set; }
        public abstract Transform LookAt { get; set; }
        public bool IsLive => isActiveAndEnabled;
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public LensSettings m_Lens = LensSettings.Default;
        public Transform m_Follow, m_LookAt;
        [HideInInspector] public Transform m_ComponentOwner;
        public override Transform Follow { get => m_Follow; set => m_Follow = value; }
        public override Transform LookAt { get => m_LookAt; set => m_LookAt = value; }
        Transform Owner()
        {
            if (m_ComponentOwner == null)
            {
                var cm = new GameObject("cm"); cm.transform.SetParent(transform, false);
                m_ComponentOwner = cm.transform;
                cm.AddComponent<CinemachineTransposer>(); cm.AddComponent<CinemachineComposer>();
            }
            return m_ComponentOwner;
        }
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => Owner().GetComponent<T>();
        public CinemachineComponentBase GetCinemachineComponent(CinemachineCore.Stage stage)
        {
            foreach (var c in Owner().GetComponents<CinemachineComponentBase>()) if (c.Stage == stage) return c;
            return null;
        }
        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            var owner = Owner(); var n = owner.gameObject.AddComponent<T>();
            foreach (var c in owner.GetComponents<CinemachineComponentBase>()) if (c != n && c.Stage == n.Stage) DestroyImmediate(c);
            return n;
        }
        public void DestroyCinemachineComponent<T>() where T : CinemachineComponentBase { var c = Owner().GetComponent<T>(); if (c != null) DestroyImmediate(c); }
    }

    public static class CinemachineCore { public enum Stage { Body, Aim, Noise, Finalize } }

    public abstract class CinemachineComponentBase : MonoBehaviour
    {
        public CinemachineVirtualCameraBase VirtualCamera => GetComponentInParent<CinemachineVirtualCameraBase>(true);
        public Transform FollowTarget => VirtualCamera?.Follow;
        public Transform LookAtTarget => VirtualCamera?.LookAt;
        public abstract CinemachineCore.Stage Stage { get; }
    }
    public class CinemachineTransposer : CinemachineComponentBase
    {
        public Vector3 m_FollowOffset = new Vector3(0, 0, -10f);
        public float m_XDamping = 1f, m_YDamping = 1f, m_ZDamping = 1f;
        public override CinemachineCore.Stage Stage => CinemachineCore.Stage.Body;
    }
    public class CinemachineComposer : CinemachineComponentBase
    {
        public Vector3 m_TrackedObjectOffset;
        public float m_LookaheadTime, m_HorizontalDamping = 0.5f, m_VerticalDamping = 0.5f, m_ScreenX = 0.5f, m_ScreenY = 0.5f;
        public override CinemachineCore.Stage Stage => CinemachineCore.Stage.Aim;
    }
}
