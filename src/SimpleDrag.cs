/*
 * Lets a single finger drag tagged axis handles to move a target, twist it about Y, or pinch-scale
 * it, and hides the three handle meshes after about three seconds without a touch. OnFingerDown
 * raycasts the touch and stores the finger with a status code. Each frame, LateUpdate picks a
 * transform from that status and applies it using the finger's screen delta. OnFingerUp restores
 * the handle colours and clears the state. Whenever MoveScript.mode is not zero, everything is
 * skipped but the hooking of the touch events.
 */
using UnityEngine;
using Lean;

public class SimpleDrag : MonoBehaviour
{
	/// <summary>
	/// The finger whose screen delta drives the current gesture; it is null while nothing is held.
	/// </summary>
	private LeanFinger        draggingFinger;
	/// <summary>
	/// Set on finger down and 0 when idle; LateUpdate branches on it, and OnFingerUp uses it to
	/// choose which handle colour to restore.
	/// </summary>
	private int status;
	public Transform targetOfPosition;
	public Transform targetOfSizeAndRotation;
	public LayerMask LayerMask    = 1 << 8;
	public LayerMask LayerMask2   = 1 << 9;
	private int mode;

	/// <summary>
	/// Seconds since the last touch; it grows only while status is 0.
	/// </summary>
	private float timer;

	public GameObject red;
	public GameObject green;
	public GameObject blue;

	void Awake ()
	{
		status = 0;
		mode = 0;
		timer = 0;
	}

	protected virtual void OnEnable()
	{
		// Events are hooked whatever MoveScript.mode is (the handlers skip while it isn't 0), so
		// OnDisable always unhooks them.
		// Hook into the events we need
		LeanTouch.OnFingerDown += OnFingerDown;
		LeanTouch.OnFingerUp   += OnFingerUp;
	}

	protected virtual void OnDisable()
	{
		// Unhook the events
		LeanTouch.OnFingerDown -= OnFingerDown;
		LeanTouch.OnFingerUp   -= OnFingerUp;
	}

	protected virtual void LateUpdate ()
	{
		if (MoveScript.mode != 0) {

		} 
		else {
			if (status == 0) {
				timer += Time.deltaTime;
			}

			// Only move the target while a finger is dragging
			bool scaled = false;
			if (draggingFinger != null && mode == 0) {

				// A pinch that changes scale by more than 5% this frame overrides the handle
				// action; for example, PinchScale 1.03 falls through to the handle branches, while
				// 1.06 scales.
				if (Mathf.Abs (LeanTouch.PinchScale - 1) > 0.05f) {
					LeanTouch.ScaleObject (targetOfSizeAndRotation, LeanTouch.PinchScale);
					scaled = true;
				} else if (status == 1) {
					// The world axis is projected to a screen direction and clamped to unit
					// length, and the dot product with the clamped delta is multiplied by the
					// delta's length; for example, axis (0,1) and delta (3,4) give 0.8 × 5 = 4,
					// the delta's length along the axis.
					Vector2 A = Camera.main.WorldToScreenPoint (new Vector3 (0f, 0f, 0.4f));
					Vector2 B = Camera.main.WorldToScreenPoint (new Vector3 (0f, 0f, 0f));
					float p = Vector2.Dot (Vector2.ClampMagnitude (A - B, 1f), Vector2.ClampMagnitude (draggingFinger.DeltaScreenPosition, 1f));
					LeanTouch.MoveObjectZ (targetOfPosition, p * Mathf.Sqrt (draggingFinger.DeltaScreenPosition.x * draggingFinger.DeltaScreenPosition.x + draggingFinger.DeltaScreenPosition.y * draggingFinger.DeltaScreenPosition.y));

				
				} else if (status == 2) {
					// The green handle moves the object by the vertical screen delta only.
					LeanTouch.MoveObject (targetOfPosition, new Vector2 (0f, draggingFinger.DeltaScreenPosition.y));
	
				} else if (status == 3) {
					Vector2 A = Camera.main.WorldToScreenPoint (new Vector3 (0.4f, 0f, 0f));
					Vector2 B = Camera.main.WorldToScreenPoint (new Vector3 (0f, 0f, 0f));
					float p = Vector2.Dot (Vector2.ClampMagnitude (A - B, 1f), Vector2.ClampMagnitude (draggingFinger.DeltaScreenPosition, 1f));
					LeanTouch.MoveObjectX (targetOfPosition, p * Mathf.Sqrt (draggingFinger.DeltaScreenPosition.x * draggingFinger.DeltaScreenPosition.x + draggingFinger.DeltaScreenPosition.y * draggingFinger.DeltaScreenPosition.y));

				} else if (status == 4) {
					// Horizontal finger motion turns the object about Y.
					LeanTouch.RotateObjectY (targetOfSizeAndRotation, draggingFinger.DeltaScreenPosition.x);
				
				} else if (status == 5) {
					LeanTouch.ScaleObject (targetOfSizeAndRotation, LeanTouch.PinchScale);
					scaled = true;
				} else {
					LeanTouch.RotateObjectY (targetOfSizeAndRotation, draggingFinger.DeltaScreenPosition.x);

				
				}
			}

		
			// Pinch scaling also runs every frame, whether or not a finger is held, unless the drag
			// above has already scaled this frame.
			if (!scaled)
				LeanTouch.ScaleObject (targetOfSizeAndRotation, LeanTouch.PinchScale);


			// Handles show while a finger is down and for 3 seconds after it lifts, because the
			// timer resets on finger down and counts only at status 0.
			if (timer > 3) {
				red.GetComponent<MeshRenderer>().enabled = false;
				green.GetComponent<MeshRenderer>().enabled = false;
				blue.GetComponent<MeshRenderer>().enabled = false;
		
			} else {
				red.GetComponent<MeshRenderer>().enabled = true;
				green.GetComponent<MeshRenderer>().enabled = true;
				blue.GetComponent<MeshRenderer>().enabled = true;

		
			}
		}
	}

	public void OnFingerDown (LeanFinger finger)
	{

		if (MoveScript.mode != 0) {
			

		} 
		else {
			timer = 0;

			// Raycast information
			var ray = finger.GetRay ();
			RaycastHit hit;
		
			hit = new RaycastHit ();
			//status= 1: red
			//status= 2: green
			//status= 3: blue
			//status= 4: center
			//status= 5: 2 fingers
		
			if (draggingFinger != null) {
				// A second finger arriving while one is held takes over the drag and sets status
				// 5.
				draggingFinger = finger;
				status = 5;

			} else if (Physics.Raycast (ray, out hit, Mathf.Infinity, LayerMask)) {



	
				// Handles are told apart by tag, and the grabbed one is tinted yellow through the
				// material's _Diffuse colour.
				if (hit.transform.tag == "RED") {
					status = 1;
					draggingFinger = finger;
					red.GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.yellow);

				} else if (hit.transform.tag == "GREEN") {

					status = 2;
					draggingFinger = finger;
					green.GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.yellow);

				} else if (hit.transform.tag == "BLUE") {

			
					status = 3;
					draggingFinger = finger;
					blue.GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.yellow);


				} else if (Physics.Raycast (ray, out hit, Mathf.Infinity, LayerMask2)) {
					draggingFinger = finger;
					status = 4;


				} else {
					status = 0;
				}
	

			} else if (Physics.Raycast (ray, out hit, Mathf.Infinity, LayerMask2)) {
			


				draggingFinger = finger;
				status = 4;
			


			}
		}
			
	}

	public void OnFingerUp (LeanFinger finger)
	{
		if (MoveScript.mode != 0) {
			
		} else {
			
			// Restores the grabbed handle's colour; any other status resets all three.
			if (status == 1) {
				red.GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.red);
			} else if (status == 2) {
				green.GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.green);
			} else if (status == 3) {
				blue.GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.blue);
			} else {
				red.GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.red);
				green.GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.green);
				blue.GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.blue);
			}




			// Only the finger that owns the drag ends it; lifting any other finger leaves status
			// and draggingFinger unchanged.
			if (finger == draggingFinger) {
			
				draggingFinger = null;
			
				status = 0;
			}
		}
	}
}
