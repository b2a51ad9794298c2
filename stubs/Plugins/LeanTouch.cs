// Stand-in for Lean Touch (namespace Lean, the older LeanTouch/LeanFinger API) with the project's own
// additions MoveObjectX, MoveObjectZ and RotateObjectY (used by SimpleDrag). There is no touch screen:
// Fingers stays empty unless something adds fingers, so DragDelta is zero, PinchScale is 1 and
// TwistDegrees is 0. The helpers move, turn and scale a transform as seen through Camera.main.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public class LeanTouch : MonoBehaviour
    {
        /// <summary>The fingers touching the screen (none here unless something adds them).</summary>
        public static List<LeanFinger> Fingers = new List<LeanFinger>();

#pragma warning disable CS0067 // no touch screen: no finger goes down or up
        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerUp;
#pragma warning restore CS0067

        /// <summary>The average movement of the fingers this frame, in pixels.</summary>
        public static Vector2 DragDelta
        {
            get
            {
                if (Fingers.Count == 0) return Vector2.zero;
                Vector2 sum = Vector2.zero;
                foreach (LeanFinger f in Fingers) sum = sum + f.DeltaScreenPosition;
                return sum / Fingers.Count;
            }
        }

        /// <summary>How much the fingers spread apart this frame (1 when there is no pinch).</summary>
        public static float PinchScale
        {
            get
            {
                if (Fingers.Count < 2) return 1f;
                Vector2 now = GetCenterOfFingers(), last = LastCenter();
                float dNow = 0f, dLast = 0f;
                foreach (LeanFinger f in Fingers)
                {
                    dNow += Vector2.Distance(f.ScreenPosition, now);
                    dLast += Vector2.Distance(f.LastScreenPosition, last);
                }
                return dLast > 0f && dNow > 0f ? dNow / dLast : 1f;
            }
        }

        /// <summary>How far the fingers turned about their centre this frame, in degrees.</summary>
        public static float TwistDegrees
        {
            get
            {
                if (Fingers.Count < 2) return 0f;
                Vector2 now = GetCenterOfFingers(), last = LastCenter();
                float sum = 0f;
                foreach (LeanFinger f in Fingers)
                {
                    Vector2 a = f.LastScreenPosition - last, b = f.ScreenPosition - now;
                    float turn = (Mathf.Atan2(b.y, b.x) - Mathf.Atan2(a.y, a.x)) * Mathf.Rad2Deg;
                    while (turn > 180f) turn -= 360f;
                    while (turn < -180f) turn += 360f;
                    sum += turn;
                }
                return sum / Fingers.Count;
            }
        }

        public static Vector2 GetCenterOfFingers()
        {
            if (Fingers.Count == 0) return Vector2.zero;
            Vector2 sum = Vector2.zero;
            foreach (LeanFinger f in Fingers) sum = sum + f.ScreenPosition;
            return sum / Fingers.Count;
        }

        static Vector2 LastCenter()
        {
            Vector2 sum = Vector2.zero;
            foreach (LeanFinger f in Fingers) sum = sum + f.LastScreenPosition;
            return sum / Fingers.Count;
        }

        /// <summary>Moves the transform so that it follows a screen movement of screenDelta pixels.</summary>
        public static void MoveObject(Transform transform, Vector2 screenDelta)
        {
            Camera cam = Camera.main;
            if (transform == null || cam == null || screenDelta == Vector2.zero) return;
            Vector3 screen = cam.WorldToScreenPoint(transform.position);
            screen.x += screenDelta.x;
            screen.y += screenDelta.y;
            transform.position = cam.ScreenToWorldPoint(screen);
        }

        /// <summary>Turns the transform about the camera's view axis.</summary>
        public static void RotateObject(Transform transform, float angleDelta)
        {
            if (transform == null || angleDelta == 0f) return;
            transform.rotation = Quaternion.AngleAxis(angleDelta, ViewAxis()) * transform.rotation;
        }

        public static void ScaleObject(Transform transform, float scale)
        {
            if (transform == null || scale == 1f) return;
            transform.localScale = transform.localScale * scale;
        }

        /// <summary>Turns the transform about the camera's view axis through the point under referencePoint.</summary>
        public static void RotateObjectRelative(Transform transform, float angleDelta, Vector2 referencePoint)
        {
            if (transform == null || angleDelta == 0f) return;
            transform.RotateAround(PointUnder(transform, referencePoint), ViewAxis(), angleDelta);
        }

        /// <summary>Scales the transform about the point under referencePoint.</summary>
        public static void ScaleObjectRelative(Transform transform, float scale, Vector2 referencePoint)
        {
            if (transform == null || scale == 1f) return;
            Vector3 pivot = PointUnder(transform, referencePoint);
            transform.position = pivot + (transform.position - pivot) * scale;
            transform.localScale = transform.localScale * scale;
        }

        /// <summary>Moves the transform along world X by a distance given in screen pixels along that axis.</summary>
        public static void MoveObjectX(Transform transform, float pixels)
        {
            MoveAlong(transform, Vector3.right, pixels);
        }

        /// <summary>Moves the transform along world Z by a distance given in screen pixels along that axis.</summary>
        public static void MoveObjectZ(Transform transform, float pixels)
        {
            MoveAlong(transform, Vector3.forward, pixels);
        }

        /// <summary>Turns the transform about world Y: a drag of one pixel to the right turns it by one degree, its near side following the finger.</summary>
        public static void RotateObjectY(Transform transform, float deltaX)
        {
            if (transform == null || deltaX == 0f) return;
            transform.Rotate(Vector3.up, -deltaX, Space.World);
        }

        static void MoveAlong(Transform transform, Vector3 axis, float pixels)
        {
            Camera cam = Camera.main;
            if (transform == null || cam == null || pixels == 0f) return;
            // Pixels covered on screen by one world unit along the axis, at the object's place.
            Vector3 a = cam.WorldToScreenPoint(transform.position), b = cam.WorldToScreenPoint(transform.position + axis);
            float pixelsPerUnit = Vector2.Distance(a, b);
            if (pixelsPerUnit < 1e-4f) return;
            transform.position = transform.position + axis * (pixels / pixelsPerUnit);
        }

        static Vector3 ViewAxis()
        {
            Camera cam = Camera.main;
            return cam != null ? cam.transform.forward : Vector3.forward;
        }

        static Vector3 PointUnder(Transform transform, Vector2 screenPoint)
        {
            Camera cam = Camera.main;
            if (cam == null) return transform.position;
            float depth = cam.WorldToScreenPoint(transform.position).z;
            return cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, depth));
        }
    }

    /// <summary>One finger on the screen: where it is, where it was last frame, and its recorded path.</summary>
    public class LeanFinger
    {
        /// <summary>A point of the finger's path.</summary>
        public class Snapshot
        {
            public Vector2 ScreenPosition;

            /// <summary>The world point distance units in front of the camera under this screen point.</summary>
            public Vector3 GetWorldPosition(float distance, Camera camera = null)
            {
                if (camera == null) camera = Camera.main;
                if (camera == null) return new Vector3(ScreenPosition.x, ScreenPosition.y, distance);
                return camera.ScreenToWorldPoint(new Vector3(ScreenPosition.x, ScreenPosition.y, distance));
            }
        }

        public int Index;
        public Vector2 ScreenPosition;
        public Vector2 LastScreenPosition;
        public List<Snapshot> Snapshots = new List<Snapshot>();

        public Vector2 DeltaScreenPosition { get { return ScreenPosition - LastScreenPosition; } }

        /// <summary>The ray from the main camera through the finger.</summary>
        public Ray GetRay(Camera camera = null)
        {
            if (camera == null) camera = Camera.main;
            if (camera == null) return new Ray(new Vector3(ScreenPosition.x, ScreenPosition.y, 0f), Vector3.forward);
            return camera.ScreenPointToRay(ScreenPosition);
        }
    }
}
