/*
 * On start, gives this object an equipment component if it has none. It then equips each listed
 * item ID with a random quality and level, and removes itself.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			var equip = GetComponent<InvEquipment>();

			if (equip == null)
			{
				equip = gameObject.AddComponent<InvEquipment>();
			}

			// Random.Range with ints excludes the upper bound, so quality is 0 to 11.
			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				var baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					var item = new InvGameItem(id, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equip.Equip(item);
				}
				else
				{
					// An unknown ID is skipped with a warning, and the remaining IDs are still
					// equipped.
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}
		// Removes only this component, so the items are equipped once per object.
		Destroy(this);
	}
}
