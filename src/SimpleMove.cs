/*
 * Each frame, moves this GameObject by Lean Touch's drag delta, so dragging shifts it on screen.
 */
using UnityEngine;
using Lean;

// This component moves the current GameObject based on the finger drag.
// This can be used to drag an object around the local XY plane.
public class SimpleMove : MonoBehaviour
{
	protected virtual void LateUpdate()
	{
		LeanTouch.MoveObject(transform, LeanTouch.DragDelta);
	}
}
