// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the gesture events the scripts subscribe to and the
// list of cameras gestures are read through. There is no touch screen; the host raises a tap on a 3D
// object with SimulateSimpleTap, a drag with SimulateDrag and a pinch with SimulatePinch.
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : MonoBehaviour
    {
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void PinchHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void DragHandler(Gesture gesture);
        public delegate void DragStartHandler(Gesture gesture);

        public static event SimpleTapHandler On_SimpleTap;
        public static event PinchHandler On_Pinch;
#pragma warning disable CS0067 // no touch screen: the host drags, nothing swipes
        public static event SwipeHandler On_Swipe;
#pragma warning restore CS0067
        public static event DragHandler On_Drag;
        public static event DragStartHandler On_DragStart;

        static readonly List<Camera> s_Cameras = new List<Camera>();

        /// <summary>The cameras gestures are read through.</summary>
        public static IList<Camera> Cameras { get { return s_Cameras.AsReadOnly(); } }

        public static void AddCamera(Camera cam)
        {
            if (cam != null && !s_Cameras.Contains(cam)) s_Cameras.Add(cam);
        }

        public static void RemoveCamera(Camera cam)
        {
            s_Cameras.Remove(cam);
        }

        /// <summary>Host hook: a one-finger tap on the given object (raises On_SimpleTap).</summary>
        public static void SimulateSimpleTap(GameObject picked)
        {
            var gesture = new Gesture { pickedObject = picked };
            Camera cam = Camera.main;
            if (picked != null && cam != null) gesture.position = cam.WorldToScreenPoint(picked.transform.position);
            if (On_SimpleTap != null) On_SimpleTap(gesture);
        }

        /// <summary>Host hook: a one-finger drag by delta pixels (raises On_DragStart, then On_Drag).</summary>
        public static void SimulateDrag(Vector2 delta)
        {
            if (On_DragStart != null) On_DragStart(new Gesture());
            if (On_Drag != null) On_Drag(new Gesture { deltaPosition = delta });
        }

        /// <summary>Host hook: a two-finger pinch by delta pixels (raises On_Pinch).</summary>
        public static void SimulatePinch(float delta)
        {
            if (On_Pinch != null) On_Pinch(new Gesture { deltaPinch = delta });
        }
    }

    /// <summary>What a gesture did: where, how far it moved or pinched, and the object under it.</summary>
    public class Gesture
    {
        public GameObject pickedObject;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaPinch;

        public GameObject GetCurrentPickedObject() { return pickedObject; }
    }
}
