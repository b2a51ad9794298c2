using UnityEngine;

/// <summary>
/// 场景移动: sits on the scene the AR view moves; reset() puts it back as it started. While mode is not 0,
/// SimpleDrag leaves it alone.
/// </summary>
public class MoveScript : MonoBehaviour
{
    public static int mode;
    static MoveScript current;
    Vector3 startPosition;
    Quaternion startRotation;
    Vector3 startScale;

    void Awake()
    {
        current = this;
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
        startScale = transform.localScale;
    }

    public static void reset()
    {
        if (current == null)
        {
            return;
        }
        current.transform.localPosition = current.startPosition;
        current.transform.localRotation = current.startRotation;
        current.transform.localScale = current.startScale;
    }
}
