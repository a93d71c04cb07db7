/*
 * Equips the items whose IDs are listed in itemIDs onto an InvEquipment on the same object, adding
 * one if none exists, then removes itself. Each resolved item gets a random quality and level.
 */
using UnityEngine;

/// <summary>
/// Simple script that equips items listed next to it. Used for testing.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();

			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int qualityLevels = 12;
			
			// Equip each item
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(itemID);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(itemID, bi);
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(item);
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + itemID);
				}
			}
		}

		// Only this component is destroyed after one pass, so equipping runs once per object.
		Destroy(this);
	}
}
