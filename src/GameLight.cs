/*
 * Shows one of four light sprites, two blue and two yellow, chosen by SetLightColor. The index is
 * clamped to 0–3, so 5 becomes 3 and -1 becomes 0; SetDefault selects 0.
 */
using UnityEngine;

public class GameLight : MonoBehaviour {

    public int lightColor;
    public UISprite icon;

    private float iconX;

    public void Init()
    {
        lightColor = 0;
    }

    public void SetLightColor(int i)
    {
        if (i < 0)
        {
            i = 0;
        }

        if (i > 3)
        {
            i = 3;
        }


        switch (i)
        {
            case 0:
                icon.spriteName = "s207_light_blue";
                break;
            case 1:
                icon.spriteName = "s207_light_blue_1";
                break;
            case 2:
                icon.spriteName = "s207_light_yellow";
                break;
            case 3:
                icon.spriteName = "s207_light_yellow_1";
                break;
            default:
                break;
        }
      
        Vector3 iconPos=icon.transform.localPosition;


        iconX = iconPos.x;
        // When the icon's local x exceeds 1048, each call prints 22 and moves the icon up along
        // its own axis by Time.deltaTime units.
        if (iconX > 1048)
        {
            print(22);
            icon.transform.Translate(Vector3.up * Time.deltaTime* 1f);
        }
        
    }

    public void SetDefault()
    {
        SetLightColor(0);
    }

    void Start()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}
}
