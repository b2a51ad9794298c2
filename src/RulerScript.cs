using UnityEngine;

/// <summary>
/// 标尺: the arrows of the AR view keep facing the camera they are shown to.
/// </summary>
public class RulerScript : MonoBehaviour
{
    public Transform myCam;

    void LateUpdate()
    {
        if (myCam != null)
        {
            transform.rotation = Quaternion.LookRotation(transform.position - myCam.position);
        }
    }
}
