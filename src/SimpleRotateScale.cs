/*
 * Each frame, applies Lean Touch's twist degrees and then its pinch scale to this GameObject's
 * transform, so a two-finger gesture turns and resizes the object about its own pivot.
 */
using UnityEngine;
using Lean;

// This component allows you to to twist and pinch the current GameObject.
// Twist: Do a rotating gesture with two fingers over this GameObject to twist it.
// Pinch: Do a pinch gesture with two fingers (pinch = move fingers towards/away each other) over this GameObject to make it bigger/smaller.
public class SimpleRotateScale : MonoBehaviour
{
	protected virtual void LateUpdate()
	{
		// Rotate this GameObject based on the twist delta
		LeanTouch.RotateObject(transform, LeanTouch.TwistDegrees);

		// Scale this GameObject based on the pinch scale
		LeanTouch.ScaleObject(transform, LeanTouch.PinchScale);
	}
}
