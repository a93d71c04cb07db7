/*
 * Controls 16 child sprites named 0 to 15 that Init hides at zero scale. ShowOne reveals them in
 * random order and ShowAll reveals every one left. list_Index holds the pieces not yet shown, so
 * its count tells callers how many remain. Init also gives each piece a disabled position tween,
 * and Play turns all of them on or off together.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowderWind : MonoBehaviour {

    public bool isRunning = false;
    private List<UISprite> list_Powder = new List<UISprite>();
    private List<TweenPosition> list_Tp = new List<TweenPosition>();
    private List<int> list_Index = new List<int>();

    public void Init()
    {
        for (int i = 0; i < 16; i++)
        {
            list_Powder.Add(transform.FindChild(i.ToString()).GetComponent<UISprite>());
            // The integer Range(1, 4) picks sprite variant 1, 2 or 3.
            int suffix = UnityEngine.Random.Range(1, 4);
            list_Powder[i].spriteName = "s204_tangli_0" + suffix;
            list_Powder[i].MakePixelPerfect();
            list_Powder[i].transform.localScale = Vector3.zero;
            list_Powder[i].gameObject.SetActive(false);
            list_Index.Add(i);
        }
        // Four groups of four share the same four targets and differ only in duration: 5, 4.5, 4
        // and 3.5 s. Item i of a group heads to (-2048 + 256i, 1536 + 192i), so i = 2 goes to
        // (-1536, 1920). Begin starts each tween, and setting enabled to false holds it until
        // Play.
        int a = 0;
        for (int i = 0; i < 4; i++)
        {
            TweenPosition t = TweenPosition.Begin(list_Powder[a].gameObject, 5f, new Vector3(-2048 + 256 * i, 1536 + 192 * i, 0f));
            t.enabled = false;
            t.ignoreTimeScale = false;
            list_Tp.Add(t);
            a++;
        }
        for (int i = 0; i < 4; i++)
        {
            TweenPosition t = TweenPosition.Begin(list_Powder[a].gameObject, 4.5f, new Vector3(-2048 + 256 * i, 1536 + 192 * i, 0f));
            t.enabled = false;
            t.ignoreTimeScale = false;
            list_Tp.Add(t);
            a++;
        }
        for (int i = 0; i < 4; i++)
        {
            TweenPosition t = TweenPosition.Begin(list_Powder[a].gameObject, 4f, new Vector3(-2048 + 256 * i, 1536 + 192 * i, 0f));
            t.enabled = false;
            t.ignoreTimeScale = false;
            list_Tp.Add(t);
            a++;
        }
        for (int i = 0; i < 4; i++)
        {
            TweenPosition t = TweenPosition.Begin(list_Powder[a].gameObject, 3.5f, new Vector3(-2048 + 256 * i, 1536 + 192 * i, 0f));
            t.enabled = false;
            t.ignoreTimeScale = false;
            list_Tp.Add(t);
            a++;
        }
    }

    public void ShowOne()
    {
        // Callers must check GetIndexCount first, as FairyFloss.Update does, because an empty list
        // has no entry to pick. The revealed piece takes the current bottle colour, scales up over
        // 0.2 s, and leaves list_Index.
        int pick = UnityEngine.Random.Range(0, list_Index.Count);
        int index = list_Index[pick];
        list_Powder[index].color = FairyFlossMgr.Instance().GetCurrentBottleColorValue();
        list_Powder[index].gameObject.SetActive(true);
        TweenScale tc = TweenScale.Begin(list_Powder[index].gameObject, 0.2f, Vector3.one);
        list_Index.RemoveAt(pick);

        //播放糖粉环绕的声音
        AudioMgr.Instance().Play("s204_tangli" + UnityEngine.Random.Range(1,9), AudioMgr.SOUND_TYPE.OtherSound,false);
    }

    public void ShowAll()
    {
        for (int i = 0; i < list_Index.Count;i++ )
        {
            UISprite ui = list_Powder[list_Index[i]];
            ui.gameObject.SetActive(true);
            ui.color = FairyFlossMgr.Instance().GetCurrentBottleColorValue();
            TweenScale tc = TweenScale.Begin(ui.gameObject, 0.2f, Vector3.one);
        }
        // Clearing the list makes GetIndexCount return 0, so later ShowOne calls from
        // FairyFloss.Update stop.
        list_Index.Clear();
    }

    public void Hidden(bool isHidden)
    {
        gameObject.SetActive(!isHidden);
    }

    void Awake()
    {
    }

    //Index:0--->15
    public void Play(bool isPlay)
    {
        if (isPlay)
        {
            for (int i = 0; i < list_Tp.Count; i++)
            {
                list_Tp[i].enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < list_Tp.Count; i++)
            {
                list_Tp[i].enabled = false;
            }
        }
    }

    void Update()
    {
        if (isRunning)
        {
        }
    }

    public int GetIndexCount()
    {
        if (list_Index != null)
        {
            return list_Index.Count;
        }
        return 0;
    }

    public bool IsOver()
    {
        bool isOver = false;
        // True once piece 2 sits left of x -200 and above y 500 in local space, the area its tween
        // crosses on the way to its upper-left target.
        if (list_Powder[2].transform.localPosition.x < -200f)
        {
            if (list_Powder[2].transform.localPosition.y > 500f)
            {
                isOver = true;
            }
        }

        return isOver;
    }
}
