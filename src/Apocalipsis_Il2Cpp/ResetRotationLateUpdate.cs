using UnityEngine;

// Token: 0x020000D1 RID: 209
public class ResetRotationLateUpdate : MonoBehaviour
{
}
