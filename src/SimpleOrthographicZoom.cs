/*
 * Each frame, pinch-zooms the main orthographic camera, keeping its size between MinSize and
 * MaxSize.
 */
using UnityEngine;
using Lean;

// This script makes an orthographic camera zoom in or out on objects
public class SimpleOrthographicZoom : MonoBehaviour
{
	// The smallest orthographic size the camera may zoom to
	public float MinSize = 10.0f;

	// The largest orthographic size the camera may zoom to
	public float MaxSize = 60.0f;

	protected virtual void LateUpdate()
	{
		if (Camera.main != null && LeanTouch.PinchScale > 0.0f)
		{
			// Dividing by the pinch scale shrinks the size as the fingers spread; for example,
			// size 20 with pinch 1.25 gives 16, and clamping then holds it in range.
			Camera.main.orthographicSize /= LeanTouch.PinchScale;
			Camera.main.orthographicSize  = Mathf.Clamp(Camera.main.orthographicSize, MinSize, MaxSize);
		}
	}
}
