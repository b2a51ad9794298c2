/*
 * On click, equips one random item from the first item database onto the assigned equipment.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		List<InvBaseItem> available = InvDatabase.list[0].items;
		if (available.Count == 0) return;

		int qualityCount = 12;
		// The upper bound is excluded, so with 5 items the index is 0 to 4.
		int index = Random.Range(0, available.Count);

		InvBaseItem bi = available[index];
		// The list index is used as the item's ID.
		InvGameItem item = new InvGameItem(index, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
