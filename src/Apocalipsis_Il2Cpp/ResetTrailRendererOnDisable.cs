using UnityEngine;

// Token: 0x020000D2 RID: 210
public class ResetTrailRendererOnDisable : MonoBehaviour
{
	// Token: 0x040004B5 RID: 1205
	private TrailRenderer trailRenderer;
}
