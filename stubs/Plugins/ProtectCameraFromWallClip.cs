// Stand-in for Unity Standard Assets' ProtectCameraFromWallClip: only the closest distance the scripts
// read and write. With no physics to hit, it never pulls the camera in.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class ProtectCameraFromWallClip : MonoBehaviour
    {
        public float closestDistance = 0.5f;
    }
}
