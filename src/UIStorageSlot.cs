/*
 * Shows and swaps the item at one numbered index of a storage.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	protected override InvGameItem observedItem { get { return storage != null ? storage.GetItem(slot) : null; } }
	/// <summary>
	/// With no storage set, the item passed in is returned and nothing is stored.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item) { return storage != null ? storage.Replace(slot, item) : item; }
}
