// Stand-in for the VoidAR SDK: VoidAR (the tracking engine, one instance) and VoidARBehaviour (the
// component on the AR camera). There is no camera: tracking calls record their state and log a line.
using UnityEngine;

public class VoidAR
{
    static VoidAR s_Instance;

    public static VoidAR GetInstance()
    {
        if (s_Instance == null) s_Instance = new VoidAR();
        return s_Instance;
    }

    /// <summary>Whether markerless tracking has been started.</summary>
    public bool IsTracking { get; private set; }
    /// <summary>How many times startMarkerlessTracking was called.</summary>
    public int StartCount { get; private set; }
    /// <summary>How many times resetMarkerless was called.</summary>
    public int ResetCount { get; private set; }

    public void startMarkerlessTracking()
    {
        IsTracking = true;
        StartCount++;
        Debug.Log("VoidAR: startMarkerlessTracking");
    }

    /// <summary>Drops the markerless map; tracking stops until started again.</summary>
    public void resetMarkerless()
    {
        IsTracking = false;
        ResetCount++;
        Debug.Log("VoidAR: resetMarkerless");
    }
}

public class VoidARBehaviour : MonoBehaviour
{
    /// <summary>The object the AR view places (the 3D scene).</summary>
    public GameObject markerlessParent;
}
