/*
 * Twists and pinch-scales this GameObject about the screen point at the centre of the touching
 * fingers rather than about its own pivot. The object therefore turns and grows around where the
 * gesture is made, and one centre computed per frame serves both steps.
 */
using UnityEngine;
using Lean;

// This component allows you to to twist and pinch the current GameObject at the center of the fingers.
// Twist: Do a rotating gesture with two fingers over this GameObject to twist it.
// Pinch: Do a pinch gesture with two fingers (pinch = move fingers towards/away each other) over this GameObject to make it bigger/smaller.
public class SimpleRotateScaleRelative : MonoBehaviour
{
	protected virtual void LateUpdate()
	{
		// Get the fingers screen center point
		var screenCenter = LeanTouch.GetCenterOfFingers();

		// Rotate this GameObject based on the twist delta and fingers center
		LeanTouch.RotateObjectRelative(transform, LeanTouch.TwistDegrees, screenCenter);

		// Scale this GameObject based on the pinch scale and fingers center
		LeanTouch.ScaleObjectRelative(transform, LeanTouch.PinchScale, screenCenter);
	}
}
