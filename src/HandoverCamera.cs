/*
 * On Awake, finds the main camera and scene roots by hierarchy path and instantiates the AR camera
 * prefab from Resources. It then points the ruler at the AR camera and gives the AR behaviour the
 * scene root as its parent.
 */
using UnityEngine;

public class HandoverCamera : MonoBehaviour
{
    public static HandoverCamera current;
    public static Camera mainCamera;
    public static Camera arCamera;
    private GameObject arrows;
    private GameObject scenes;

    private void Awake()
    {
        mainCamera = GameObject.Find("3DScenes/3DScene/3DScene/FreeLookCameraRig/Pivot/Main Camera").GetComponent<Camera>();
        scenes = GameObject.Find("3DScenes").gameObject;
        arrows = GameObject.Find("3DScenes/Arrows").gameObject;

        arCamera = Instantiate(Resources.Load<Camera>("Element/ARCamera"));
        arrows.GetComponent<RulerScript>().myCam = arCamera.transform;
        arCamera.GetComponent<VoidARBehaviour>().markerlessParent = scenes;
    }
}
