// Stand-in for NGUI's inventory example (global namespace): item templates in databases, items made from
// them, a character's equipment by slot, and the slot widget that shows and swaps an item. Only the
// members that EquipItems, EquipRandomItem and UIEquipmentSlot use, and what those need to work.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }
	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public string iconName = "";
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }
	public readonly int itemID;
	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		itemID = id;
		baseItem = bi;
	}
	public string name { get { return quality + " " + baseItem.name; } }
}

/// <summary>A list of item templates; every active database is in InvDatabase.list.</summary>
public class InvDatabase : MonoBehaviour
{
	public static readonly List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

/// <summary>What a character wears: one item a slot.</summary>
public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	/// <summary>Puts the item (or nothing) in the slot and gives back what was there; an item of another slot is handed back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || item != null && item.baseItem.slot != slot) return item;
		InvGameItem prev = GetItem(slot);
		if (item == null) items.Remove(slot);
		else items[slot] = item;
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return items.TryGetValue(slot, out item) ? item : null;
	}
}

/// <summary>A slot that shows its item's icon; a click swaps the item with the one held on the pointer.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public static InvGameItem held;
	public UISprite icon;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		held = Replace(held);
	}

	void Update()
	{
		InvGameItem item = observedItem;
		if (icon == null) return;
		icon.spriteName = item != null ? item.baseItem.iconName : "";
		icon.enabled = item != null;
	}
}
