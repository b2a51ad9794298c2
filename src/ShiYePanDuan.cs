/*
 * Logs when this object's renderer becomes visible or invisible to a camera.
 */
using UnityEngine;

public class ShiYePanDuan : MonoBehaviour
{
    void OnBecameVisible()
    {
        Debug.Log("物体可见！！");
    }
    void OnBecameInvisible()
    {
        Debug.Log("物体不可见！！");
    }

}
