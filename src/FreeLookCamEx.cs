using UnityEngine;

/// <summary>
/// 自由视角: a drag turns the camera rig about Y and tilts its Pivot, within the tilt limits.
/// </summary>
public class FreeLookCamEx : MonoBehaviour
{
    public float turnSpeed = 1.5f;
    public float tiltMax = 75f;
    public float tiltMin = 45f;
    Transform pivot;

    void Awake()
    {
        pivot = transform.Find("Pivot");
    }

    public void HandleRotationMovement(float x, float y)
    {
        float lookAngle = transform.localEulerAngles.y + x * turnSpeed;
        float tiltAngle = pivot.localEulerAngles.x;
        if (tiltAngle > 180f)
        {
            tiltAngle -= 360f;
        }
        tiltAngle = Mathf.Clamp(tiltAngle - y * turnSpeed, -tiltMin, tiltMax);
        transform.localRotation = Quaternion.Euler(0f, lookAngle, 0f);
        pivot.localRotation = Quaternion.Euler(tiltAngle, 0f, 0f);
    }
}
