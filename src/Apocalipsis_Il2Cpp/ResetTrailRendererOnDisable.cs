/*
 * Component holding one private TrailRenderer field and defining no methods.
 */
using UnityEngine;

public class ResetTrailRendererOnDisable : MonoBehaviour
{
	private TrailRenderer trailRenderer;
}
