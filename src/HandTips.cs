/*
 * Runs a repeating hint and remembers the last hint kind and its positions. Move and Scale hints
 * spawn a HandItem from res_Hand. Update counts down five seconds and then calls Replay for every
 * kind except Scale, since a Scale hand pulses on its own. The Other kind instead shows go_Handel
 * with a looping fade and plays go_Drink's Animation. A mouse press on this object's collider, or
 * StopTip, removes the current hand and hides go_Handel.
 */
using UnityEngine;

public class HandTips : MonoBehaviour {

    public HandTipType tipType;//类型
    public GameObject res_Hand;//预使用者

    private float moveTime;//播放时间、Scale的为0

    public bool tipsON;

    GameObject go_Handel;
    GameObject go_Drink;

    public HandItem currentHand;


    Vector3 m_SelfPos = Vector3.zero;
    Vector3 m_TargetPos = Vector3.zero;
    /// <summary>
    /// Seconds until the next replay; reset to 5 on each expiry, click or StartTip.
    /// </summary>
    float showTime = 5;
	// Use this for initialization
	void Awake () {
        tipType = HandTipType.Null;
        m_SelfPos = Vector3.zero;
        m_TargetPos = Vector3.zero;
        tipsON = true;
        currentHand = null;
	}
	
	/// <summary>
	/// 从A点开始从startPos到targetPos
	/// </summary>
    public void BeginToTarget(Vector3 startPos,float time,Vector3 targetPos)
    {
        // State is stored before the tipsON check, so Replay can rebuild this hint once tips are
        // switched back on.
        tipType = HandTipType.Move;
        m_TargetPos = targetPos;
        m_SelfPos = startPos;
        moveTime = time;

        if (!tipsON)
        {
            return;
        }
        //CreatOne
        currentHand = CreatOneWithPosition(startPos);
        currentHand.Init(m_SelfPos, m_TargetPos);
        currentHand.PlayMoveToTargetAni(time);
    }
    /// <summary>
    /// 开始Scale动画
    /// </summary>
    /// <param name="startPos"></param>
    public void BeginScale(Vector3 startPos)
    {
        tipType = HandTipType.Scale;
        m_SelfPos = startPos;

        if (!tipsON)
        {
            return;
        }
        currentHand = CreatOneWithPosition(startPos);
        currentHand.Init(m_SelfPos);
        currentHand.PlayScale();
    }
    /// <summary>
    /// 父子类直接相关【点击时出现】如Handel/Drink
    /// </summary>
    /// <param name="go"></param>
    public void BeginHandelTip(GameObject go)
    {
        go_Handel = go;
        tipType = HandTipType.Other;
        m_TargetPos = Vector3.zero;
        m_SelfPos = Vector3.zero;
        moveTime = 0;
    }
    public void BeginDrinkTip(GameObject go)
    {
        go_Drink = go;
        tipType = HandTipType.Other;
        m_TargetPos = Vector3.zero;
        m_SelfPos = Vector3.zero;
        moveTime = 0;
    }
    /// <summary>
    /// 创建UI手
    /// </summary>
    /// <param name="startPos"></param>
    /// <returns></returns>
    HandItem CreatOneWithPosition(Vector3 startPos)
    {
        GameObject item = GameObject.Instantiate(res_Hand);
        item.transform.parent = transform;
        // Uses m_SelfPos rather than the parameter; both callers set m_SelfPos to startPos first,
        // so the two are equal.
        item.transform.position = m_SelfPos;
        item.transform.localScale = Vector3.one;

        return item.GetComponent<HandItem>();
    }

	// Update is called once per frame
	void Update () {
        if (!tipsON)
        {
            return;
        }
        // Example: after five seconds of frames showTime drops below 0, is reset to 5, and the
        // hint replays unless it is a Scale hint.
        showTime -= Time.deltaTime;
        if (showTime < 0)
        {
            showTime = 5;
            if (tipType != HandTipType.Scale)
            {
                Replay();
            }
        }
	}
    void OnMouseDown()
    {
        StopItem();
    }
    /// <summary>
    /// 停止播放手型动画
    /// </summary>
    void StopItem()
    {
        // The countdown restarts, so the next replay comes five seconds after the click.
        showTime = 5;
        //if CharacterTip
        if (go_Handel != null)
        {
            go_Handel.SetActive(false);
            // go_Handel must carry a SpriteRenderer; its alpha is put back to 1 after hiding so
            // the next fade-in starts from a visible colour.
            SpriteRenderer sr = go_Handel.GetComponent<SpriteRenderer>();
            Color c = sr.color;
            c.a = 1;
            sr.color = c;
        }

        if (currentHand == null)
        {
            return;
        }
        currentHand.Stop();
        currentHand = null;
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    void Replay()
    {
        if (tipType == HandTipType.Scale)
        {
            BeginScale(m_SelfPos);
        }
        else if (tipType == HandTipType.Move)
        {
            BeginToTarget(m_SelfPos, moveTime, m_TargetPos);
        }
        else
        {
            if (go_Handel != null)
            {
                go_Handel.SetActive(true);
                // Forces a 0 to 1 fade from the start and loops it, whatever state an earlier
                // tween left.
                TweenAlpha tween = TweenAlpha.Begin(go_Handel, 0.5f, 1);
                tween.to = 1;
                tween.from = 0;
                tween.ResetToBeginning();
                tween.ignoreTimeScale = false;
                tween.style = UITweener.Style.Loop;
            }
            if (go_Drink != null)
            {
                // go_Drink needs an Animation component with a default clip.
                go_Drink.GetComponent<Animation>().Play();
            }
        }
    }

    public void StartTip()
    {
        tipsON = true;
        showTime = 5;
    }

    public void StopTip()
    {
        tipsON = false;
        StopItem();
    }

    public void ResetDefault()
    {
        tipsON = true;
        tipType = HandTipType.Null;
        m_SelfPos = Vector3.zero;
        m_TargetPos = Vector3.zero;
        moveTime = 0;

        go_Handel = null;
        go_Drink = null;
        // The current hand is only forgotten here, not destroyed.
        currentHand = null;
    }
}
