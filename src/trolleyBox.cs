using UnityEngine;

/// <summary>
/// Marks a drop target as the trolley and points to the Container that holds the items.
/// </summary>
public class trolleyBox : MonoBehaviour 
{
	public GameObject itemsContainer;

	// Use this for initialization
	void Start () {
	
	}
}
