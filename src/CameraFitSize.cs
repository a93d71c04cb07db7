/*
 * Fits the layout at Awake: the background's y scale and the game layer's y offset grow with the
 * screen's aspect ratio relative to 4:3, and both stay readable in static fields.
 */
using UnityEngine;

public class CameraFitSize : MonoBehaviour
{
	public GameObject bg;
	public GameObject gameLayer;

	public static float curBgScaleY;

	public static float layerMoveX = 0;

	void Awake()
	{
		
		Screen.fullScreen = true;	//  auto fit fullscreen size

		layerMoveX=0f;
		
		float height = Screen.height;
		float curWidth = Screen.width;

		curBgScaleY = 1.3f;
		
		float standardRadio = 1.3333334f;
		float curRadio = curWidth / height;
		// At 16:9 the ratio is 1.333, giving a y scale of 1.733 and an offset of 3.33.
		float moveRadio = curRadio / standardRadio;

		curBgScaleY *= moveRadio;

		layerMoveX= (moveRadio-1)*10;

		bg.transform.localScale = new Vector3(1.3f, curBgScaleY, 1.3f);
		gameLayer.transform.localPosition = new Vector3 (0, layerMoveX, 0);

	}

// Use this for initialization
	void Start()
	{
	}

// Update is called once per frame
	void Update()
	{
	}
}
