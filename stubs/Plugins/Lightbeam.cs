// Stand-in for the volumetric light-beam asset's Lightbeam component (on an object carrying the beam's
// MeshRenderer): the bottom radius and GenerateBeam, which records the radius it built the beam with.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class Lightbeam : MonoBehaviour
{
    [SerializeField] float mRadiusBottom = 1f;

    public float RadiusBottom { get { return mRadiusBottom; } set { mRadiusBottom = value; } }

    /// <summary>The bottom radius of the last generated beam.</summary>
    public float GeneratedRadiusBottom { get; private set; }
    /// <summary>How many times GenerateBeam ran.</summary>
    public int GenerateCount { get; private set; }

    void Awake()
    {
        if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
    }

    /// <summary>Rebuilds the beam mesh (nothing is drawn here: the radius is recorded).</summary>
    public void GenerateBeam()
    {
        GeneratedRadiusBottom = mRadiusBottom;
        GenerateCount++;
    }
}
