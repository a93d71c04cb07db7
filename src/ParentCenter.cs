/*
 * Runs a two-tab panel with an extra button that records an analytics event and opens an external
 * link, plus a close button. InitBtns runs on Awake and again whenever Init is called. It scales
 * the tab group to the screen's aspect ratio and wires all click handlers. A tab click shows one
 * tab's content, hides the other, raises the chosen button's depth and swaps the background
 * sprite. ShowUI hides or shows the panel and the link button together.
 */
using System;
using UnityEngine;

public class ParentCenter : MonoBehaviour
{
    public UISprite colorBak;
    public GameObject go_OpenOther;
    public GameObject closeBtn;

    public GameObject go_Tab;
    public UISprite[] tabBtnS = new UISprite[2];
    public GameObject[] tabS = new GameObject[2];
    string URLStr = "https://apps.example/app/sample-app/id000000000";

    private void Awake()
    {
        InitBtns();
    }

    public void Init()
    {
        InitBtns();
    }

    void InitBtns()
    {
        double aspect = 0;
        // Scale is one minus half the gap from a 960x720 aspect, both rounded to three places;
        // e.g. 1136x640 gives 1.775 - 1.333 = 0.442, so scale 0.779, while 960x720 keeps scale 1.
        aspect = Math.Round((double)Screen.width / (double)Screen.height,3);
        aspect -= Math.Round(960 / 720.00, 3);
        Vector3 v3 = new Vector3((float)(1 - aspect / 2), (float)(1 - aspect / 2), 1);
        go_Tab.transform.localScale = v3;

        UIEventListener.Get(tabBtnS[0].gameObject).onClick = OnTabBtnClicked;
        UIEventListener.Get(tabBtnS[1].gameObject).onClick = OnTabBtnClicked; 
        
        UIEventListener.Get(go_OpenOther).onClick = OnOpenOtherClick;
        UIEventListener.Get(closeBtn).onClick = CloseBtnClicked;
    }

    
    void OnTabBtnClicked(GameObject go)
    {
        // Any clicked object other than the first tab button selects the second tab.
        if (go.Equals(tabBtnS[0].gameObject))
        {
            tabBtnS[0].depth = 1;
            tabBtnS[1].depth = 0;
            tabS[0].SetActive(true);
            tabS[1].SetActive(false);
            colorBak.spriteName = "kuang1";
        }
        else
        {
            tabBtnS[0].depth = 0;
            tabBtnS[1].depth = 1;
            tabS[0].SetActive(false);
            tabS[1].SetActive(true);
            colorBak.spriteName = "kuang2";
        }
    }
      
    void OnOpenOtherClick(GameObject go)
    {
        Umeng.Analytics.Event("clickloveme");
        Application.OpenURL(URLStr);
    }

    void CloseBtnClicked(GameObject go)
    {
        ShowUI(false);
    }

    public void ShowUI(bool isShow)
    {
        if (isShow)
        { 
            this.gameObject.SetActive(true);
            go_OpenOther.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
            go_OpenOther.SetActive(false);
        }
    }
}
