/*
 * Plays the vending machine's hand-out animation as a chain of NGUI tweens, each started from the
 * previous tween's finish callback. The money path lowers items, moves the hand to them, flies
 * both to the bag and shrinks items to zero. It then replaces items with a fresh empty object and
 * calls OutputItem. The item path lowers items, plays the particle and sound, and moves the hand
 * to them. Hand and items then return to handPos, and ResetDefault clears children and tweeners
 * before CompeleteOne.
 */
using UnityEngine;

public class GetItemAniEvent : MonoBehaviour {

    //这个是挂在Machine上的
    public bool isPlaying;
    public GameObject items;//拿着的物品
    public UISprite hand;
    public Transform trans_Bag;
    public ParticleSystem particle;


    /// <summary>
    /// Resting local position of the hand; the item path also sends items here at the end.
    /// </summary>
    private Vector3 handPos=new Vector3(90,5,0);
    //箱子里的初始位置
    private Vector3 itemPos=new Vector3(90,800,0);

    //获取金钱类的
    public void PlayGetMoneyAni(bool isPlay)
    {
        // Local drop, e.g. items at y 800 end at y 420 after a 0.5 s delay.
        Vector3 iv = items.transform.localPosition;
        iv.y -= 380;
        TweenPosition tp = TweenPosition.Begin(items, 0.5f, iv);
        tp.delay=0.5f;
        // Begin can reuse a TweenPosition already on items, so old finish callbacks are cleared
        // before HandToMoney is added.
        tp.onFinished.Clear();
        tp.AddOnFinished(HandToMoney);
    }
    void HandToMoney()
    {
        AudioMgr.Instance().Play("h9_zhaoling", AudioMgr.SOUND_TYPE.OtherSound, false);
        Vector3 targetV = items.transform.position;
        // The final true makes the target a world position, matching items.transform.position.
        TweenPosition tp = TweenPosition.Begin(hand.gameObject, 0.5f, targetV,true);
        tp.onFinished.Clear();
        tp.delay=0.5f;
        tp.AddOnFinished(GotoBag);
    }

    void GotoBag()
    {
        UISprite[] sp = items.GetComponentsInChildren<UISprite>();
        foreach (UISprite item in sp)
        {
            // Depth 12 makes the held sprites draw above widgets of lower depth while they travel
            // to the bag.
            item.depth = 12;
        }
        Vector3 targetV =  trans_Bag.position;

        // Removing the old tweener makes Begin add a fresh world-space one, so settings from the
        // earlier local-space drop do not carry over.
        DestroyImmediate(items.GetComponent<UITweener>());
        TweenPosition tp = TweenPosition.Begin(items, 0.5f, targetV, true);
        tp.delay = 1f;
        tp.onFinished.Clear();

        DestroyImmediate(hand.GetComponent<UITweener>());
        TweenPosition tp2 = TweenPosition.Begin(hand.gameObject, 0.5f, targetV, true);
        tp2.onFinished.Clear();
        tp2.delay = 1f;
        // Only the hand's tween continues the chain; both tweens share the same delay and
        // duration, so they arrive together.
        tp2.AddOnFinished(HandOnBag);
    }
    void HandOnBag()
    {
        TweenScale tp = TweenScale.Begin(items, 0.5f, Vector3.zero);
        tp.AddOnFinished(MoneyInBag);
    }
    void MoneyInBag()
    {
        // The used object is removed at once. A new empty object on the hand's layer takes its
        // place at itemPos with unit scale, so the next run has something to tween.
        DestroyImmediate(items);
        GameObject newItems = new GameObject("items");
        newItems.layer = hand.gameObject.layer;
        this.items = newItems;
        this.items.transform.parent = transform;
        this.items.transform.localPosition = itemPos;
        this.items.transform.localScale = Vector3.one;

        VendingMachineMgr.Instance().OutputItem();
    }



    //获取道具类的
    public void PlayGetItemAni(bool isPlay)
    {
        DestroyImmediate(items.GetComponent<UITweener>());
        Vector3 iv = items.transform.localPosition;
        iv.y -= 350;
        TweenPosition tp = TweenPosition.Begin(items, 0.5f, iv);
        tp.delay=0.5f;
        tp.onFinished.Clear();
        tp.AddOnFinished(HandToItem); 
    }
    void HandToItem()
    {
        // Changing sharedMaterial affects every renderer that uses this material, not just this
        // particle system.
        particle.GetComponent<Renderer>().sharedMaterial.renderQueue = 3200;
        particle.Play();
        AudioMgr.Instance().Play("h9_chushiwu", AudioMgr.SOUND_TYPE.OtherSound, false);
        Vector3 targetV = items.transform.position;
        DestroyImmediate(hand.GetComponent<UITweener>());
        TweenPosition tp = TweenPosition.Begin(hand.gameObject, 0.5f, targetV, true);
        tp.onFinished.Clear();
        tp.delay = 0.5f;
        tp.AddOnFinished(handGoBack); 
    }
    void handGoBack()
    {
        UISprite[] sp = items.GetComponentsInChildren<UISprite>();
        foreach (UISprite item in sp)
        {
            item.depth = 12;
        }
        DestroyImmediate(hand.GetComponent<UITweener>());
        // No world flag here, so handPos is read as a local position.
        TweenPosition tp = TweenPosition.Begin(hand.gameObject, 0.5f, handPos);
        tp.delay=0.5f;
        tp.onFinished.Clear();
        tp.AddOnFinished(AniCompelete);
        
        DestroyImmediate(items.GetComponent<UITweener>());
        // Items follow the hand without their own callback; AniCompelete is driven by the hand's
        // tween.
        TweenPosition tp2 = TweenPosition.Begin(items, 0.5f, handPos);
        tp2.delay = 0.5f;
        tp2.onFinished.Clear();
    }

    void AniCompelete()
    {
        ResetDefault();
        VendingMachineMgr.Instance().CompeleteOne();
    }

    void ResetDefault()
    {
       
          //隐藏所有物品
        foreach ( Transform item  in  items.transform)
        {
            // Destroy is deferred to the end of the frame, so the children still exist while the
            // loop runs.
            Destroy(item.gameObject);
        }
        // Every tweener under this object loses its callbacks and is removed, so the next run's
        // Begin calls create fresh ones.
        foreach (UITweener tp in GetComponentsInChildren<UITweener>())
        {
            tp.onFinished.Clear();
            DestroyImmediate(tp);
        }
        //还原物品取出，手的位置
        items.transform.localPosition = itemPos;
        hand.transform.localPosition = handPos;
    }
}
