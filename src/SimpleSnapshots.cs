/*
 * Draws each active finger's recorded path as a line, pairing the LineRenderer at array position i
 * with the finger whose Index is i. Every frame, a line's vertex count is reset to that finger's
 * snapshot count and each snapshot becomes a world point through GetWorldPosition(1.0f). Lines
 * with no matching finger are emptied.
 */
using UnityEngine;
using Lean;

// This is an example script showing how you can retrieve snapshots from many fingers
public class SimpleSnapshots : MonoBehaviour
{
	// Take these LineRenderers that will show your history graphically
	public LineRenderer[] LineRenderers;

	protected virtual void LateUpdate()
	{
		// Make sure we have a number of LineRenderers
		if (LineRenderers != null)
		{
			// Go through all LineRenderers
			for (int i = 0; i < LineRenderers.Length; i++)
			{
				var lineRenderer = LineRenderers[i];

				// Make sure this LineRenderer is valid
				if (lineRenderer != null)
				{
					// Find the finger index associated with i
					var finger = LeanTouch.Fingers.Find(f => f.Index == i);

					// Did we find it?
					if (finger != null)
					{
						// Set the number of line points to the length of the snapshots
						lineRenderer.SetVertexCount(finger.Snapshots.Count);

						// Loop through each snapshot
						for (int j = 0; j < finger.Snapshots.Count; j++)
						{
							// A null snapshot is skipped, so its vertex keeps whatever position it
							// held before.
							var snapshot = finger.Snapshots[j];

							// Make sure the snapshot isn't null
							if (snapshot != null)
							{
								// Convert screen coordinate to a world coordinate
								lineRenderer.SetPosition(j, snapshot.GetWorldPosition(1.0f));
							}
						}
					}
					else
					{
						// Disable all points
						lineRenderer.SetVertexCount(0);
					}
				}
			}
		}
	}
}
