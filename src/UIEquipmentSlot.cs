/*
 * Shows and swaps the item held in one slot of an equipment set.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }
	/// <summary>
	/// With no equipment set, the item passed in is returned, so it stays with the caller.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item) { return equipment != null ? equipment.Replace(slot, item) : item; }
}
