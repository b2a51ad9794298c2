/*
 * Holds one instance of a prefab as a child of this point. Calling Attach with a different prefab
 * destroys the old child, and calling it with null leaves no child.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again returns the existing child without making a new one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null)
			{
				Destroy(mChild);
			}

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation);

				Transform tc = mChild.transform;
				// The child is parented first and its local values reset, so it sits exactly on
				// the point.
				tc.parent = t;
				tc.localPosition = Vector3.zero;
				tc.localRotation = Quaternion.identity;
				tc.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
