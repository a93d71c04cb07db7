/*
 * Textures an item in the trolley through the grandparent trolleyBox's Container, then sizes the
 * sprite pixel-perfect.
 */
using UnityEngine;

public class itemInTrolley : MonoBehaviour
{
	public void Init(int in_index, Vector3 vec3_TempPos)
	{
		transform.parent.transform.parent.GetComponent<trolleyBox>().itemsContainer.GetComponent<Container>().setItemTexture(gameObject, in_index);
		transform.GetComponent<UISprite>().MakePixelPerfect();;
	}
}
