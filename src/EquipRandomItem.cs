using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Example script showing how to create an item and equip it.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Draws from the first database only. Missing equipment or an empty list does nothing. The
	/// list index is passed as the item ID.
	/// </summary>
	void OnClick ()
	{
		if (equipment == null) return;

		// Random item
		List<InvBaseItem> items = InvDatabase.list[0].items;

		if (items.Count == 0) return;

		int qualityLevels = 12;
		
		int itemIndex = UnityEngine.Random.Range(0, items.Count);
		InvBaseItem bi = items[itemIndex];
		InvGameItem item = new InvGameItem(itemIndex, bi);
		// Quality is 0 to 11, since the upper bound is excluded.
		item.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, qualityLevels);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		// Equip the item
		equipment.Equip(item);
	}
}
