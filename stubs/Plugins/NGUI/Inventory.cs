// Stand-in for the inventory types of NGUI's examples (InvBaseItem, InvGameItem, InvDatabase,
// InvEquipment, UIItemSlot, UIItemStorage): item records, item databases, and the equipment and
// storage that hold items, as the project's Equip*/UI*Slot scripts use them.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>An item kind as listed in a database.</summary>
[Serializable]
public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

    /// <summary>The item's id within its database.</summary>
    public int id16;
    public string name = "";
    public Slot slot = Slot.None;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
    /// <summary>What an attachment point shows for this item (may be null).</summary>
    public GameObject attachment;
}

/// <summary>One item someone holds: a kind, a quality and a level.</summary>
[Serializable]
public class InvGameItem
{
    public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

    [SerializeField] int mBaseItemID;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;
    [SerializeField] InvBaseItem mBaseItem;

    InvGameItem() { }
    public InvGameItem(int id, InvBaseItem bi)
    {
        mBaseItemID = id;
        mBaseItem = bi;
    }

    public InvBaseItem baseItem { get { return mBaseItem; } }
}

/// <summary>A list of item kinds. Active databases are listed in InvDatabase.list.</summary>
public class InvDatabase : MonoBehaviour
{
    static readonly List<InvDatabase> s_List = new List<InvDatabase>();

    /// <summary>The active databases.</summary>
    public static List<InvDatabase> list { get { return s_List; } }

    /// <summary>Ids of this database's items are (databaseID &lt;&lt; 16) | id16.</summary>
    public int databaseID;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable() { if (!s_List.Contains(this)) s_List.Add(this); }
    void OnDisable() { s_List.Remove(this); }

    /// <summary>The item kind with this full id, or null.</summary>
    public static InvBaseItem FindByID(int id)
    {
        int dbID = id >> 16, id16 = id & 0xFFFF;
        foreach (InvDatabase db in s_List)
            if (db != null && db.databaseID == dbID)
                foreach (InvBaseItem item in db.items)
                    if (item != null && item.id16 == id16) return item;
        return null;
    }
}

/// <summary>What a character wears: one item per slot.</summary>
public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    /// <summary>Puts the item into its own slot; returns the item taken off, or the item itself if it can't be worn.</summary>
    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return item;
        return Replace(item.baseItem.slot, item);
    }

    /// <summary>Puts the item (or null) into the slot; returns what was there. An item of another slot is refused and returned.</summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (slot == InvBaseItem.Slot.None) return item;
        if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;
        InvGameItem previous = GetItem(slot);
        if (item == null) mItems.Remove(slot);
        else mItems[slot] = item;
        return previous;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        return mItems.TryGetValue(slot, out InvGameItem item) ? item : null;
    }
}

/// <summary>A slot showing one item; subclasses say where the item lives.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);
}

/// <summary>A numbered store of items.</summary>
public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;
    readonly List<InvGameItem> mItems = new List<InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        return slot >= 0 && slot < mItems.Count ? mItems[slot] : null;
    }

    /// <summary>Puts the item into the numbered slot; returns what was there (or the item itself if the slot is out of range).</summary>
    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0 || slot >= maxItemCount) return item;
        while (mItems.Count <= slot) mItems.Add(null);
        InvGameItem previous = mItems[slot];
        mItems[slot] = item;
        return previous;
    }
}
