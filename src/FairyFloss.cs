/*
 * Runs the cotton-candy scene in a fixed order: choose a sugar bottle, let the powder pour, choose
 * a stick, drag a decoration star to drop snow, then hand the finished candy over. Item scripts
 * report choices as EventMgr events, and the handlers here spawn the in-use bottle or stick and
 * schedule the next tray through delayed coroutines. The handlers also flip startPowder and
 * startCreatSnow, which Update polls every frame. Snow objects come from a pool that grows by 100
 * when empty and is trimmed by 20 once more than 70 are live. stickUse must exist before the star,
 * finish and game-over steps run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FairyFloss : MonoBehaviour {

    /// <summary>
    /// Anchor the game-over character is parented under; when its tween finishes it calls
    /// ShowPlayer.
    /// </summary>
    public TweenPosition tp_PlayerPos;
    public BtnPanel btnPanel;
    public HandTips handTip;
    public UISprite hand;

	public GameObject go_Machine;
    public GameObject go_BottleS;
    public GameObject go_StickS;
    public GameObject go_LightS;
	public GameObject go_NextBtn;
    public GameObject go_SnowPool;//为雪预设创造一个父物体

	public GameObject prefab_BottleUse;
	public GameObject prefab_StickUse_Heart;
	public GameObject prefab_StickUse_Sphere;
	public GameObject prefab_StickUse_Capsule;
    public GameObject prefab_Powder;
    public GameObject prefab_Snow;

	private BottleUse bottleUse;
    private StickUse stickUse;
    private LightItem lightUse;

    public GameObject machineTop;

	private bool startPowder;
	private bool startAcceleration;
	private bool startCreatSnow;

    public PowderWind powderWind;

    private int snowPoolMax = 100;//雪对象池雪初始化max数量

	/// <summary>
	/// The three item arrays hold five entries each, filled in Awake from children named with the
	/// suffixes 0 to 4, so every loop over them expects all five to be found.
	/// </summary>
	private BottleItem[] bottleS = new BottleItem[5];

	private StickItem[] stickS = new StickItem[5];

	private LightItem[] lightS = new LightItem[5];

	/// <summary>
	/// Clouds are tinted when pouring starts; the mixed-colour branch addresses indices 0, 1 and 2
	/// directly, so the array needs at least three entries.
	/// </summary>
	public UISprite[] cloudS = new UISprite[3];

	/// <summary>
	/// Countdown before snow starts. Once it reaches 0 it is not reset, so every later frame calls
	/// CreatSnow until a new star pick sets it back to 0.5.
	/// </summary>
	private float startCreatSnowTime = 0.5f;

    private List<GameObject> list_Powder = new List<GameObject>();
    private List<GameObject> list_SnowCache = new List<GameObject>();//雪缓存池
    /// <summary>
    /// Live snow in spawn order; RecoverSnow takes from the front, so the oldest pieces are
    /// recycled first.
    /// </summary>
    private List<GameObject> list_Snow = new List<GameObject>();

    public GameObject[] tipS = new GameObject[2];

    /// <summary>
    /// All setup runs here, before Start. The arrays are filled and the press handlers bound before
    /// InitEvent registers the listeners, so no event handler can index an empty slot.
    /// </summary>
    private void Awake()
    {
        FairyFlossMgr.Instance().ResetDefault();
        //播放背景音效
        AudioMgr.Instance().Play("shoppingmall_bg_game", AudioMgr.SOUND_TYPE.BackgroundMusic, true);
        btnPanel.Init();
        LoadingMgr.Instance().landScape = true;
        InitBottle();
        InitStick();
        InitLight();
        InitEvent();
        powderWind.Init();
        
        // The next button starts hidden by Update's rule and only appears once the stick holds
        // snow.
        UIEventListener.Get(go_NextBtn).onClick = GoToNextPage;
    }

    /// <summary>
    /// Begins analytics page and level tracking, which OnDestroy ends. It then reveals the bottle
    /// tray after 2 seconds; PlayBottleAni also plays the roll sound and starts the hint.
    /// </summary>
    private void Start()
    {
        Umeng.Analytics.PageBegin("candy");
        Umeng.GA.StartLevel("candy");
        //播动画
		StartCoroutine(PlayBottleAni(true, 2f));
    }


    /// <summary>
    /// 初始化自定义事件
    /// </summary>
    private void InitEvent()
    {
        // Each listener added here is removed in OnDestroy with the same delegate. A listener
        // added without its removal would stay with the manager after this object is destroyed.
        EventMgr.Instance().AddListener<ChooseBottleEvent>(OnChooseBottle);
        EventMgr.Instance().AddListener<ChooseStaickEvent>(OnChooseStick);
        EventMgr.Instance().AddListener<ChooseLightEvent>(OnChooseLight);
        EventMgr.Instance().AddListener<PowderEvent>(OnPowder);
        EventMgr.Instance().AddListener<AccelerationEvent>(OnAcceleration);
        EventMgr.Instance().AddListener<MakeFairyFlossOKEvent>(OnMakeOK);

        EventMgr.Instance().AddListener<FairyFlossGameOverEvent>(OnGameOver);
    }

    private void OnDestroy()
    {
        Umeng.Analytics.PageEnd("candy");
        Umeng.GA.FinishLevel("candy");

        EventMgr.Instance().RemoveListener<ChooseBottleEvent>(OnChooseBottle);
        EventMgr.Instance().RemoveListener<ChooseStaickEvent>(OnChooseStick);
        EventMgr.Instance().RemoveListener<ChooseLightEvent>(OnChooseLight);
        EventMgr.Instance().RemoveListener<PowderEvent>(OnPowder);
        EventMgr.Instance().RemoveListener<AccelerationEvent>(OnAcceleration);
        EventMgr.Instance().RemoveListener<MakeFairyFlossOKEvent>(OnMakeOK);

        EventMgr.Instance().RemoveListener<FairyFlossGameOverEvent>(OnGameOver);
    }

    void Update()
    {
        // While the sugar pours, a powder piece may show on each frame, until all 16 are out.
        if (startPowder && powderWind.GetIndexCount() > 0)
        {
            CreatPowder();
        }

        // After the 0.5 second countdown, CreatSnow is called on every frame and spawns on about
        // half of them. The next button shows as soon as the stick reports any caught snow.
        if (startCreatSnow)
        {
            startCreatSnowTime -= Time.deltaTime;
            if (startCreatSnowTime <= 0f)
            {
                CreatSnow();
            }

            if (stickUse.GetSnowCount() != 0)
            {
                go_NextBtn.SetActive(true);
            }
        }
    }


    /// <summary>
    /// 制作糖棉成功回到初始界面
    /// </summary>
    /// <param name="e"></param>
    private void OnMakeOK(MakeFairyFlossOKEvent e)
    {
        // Rolls the finished stick upside down while moving it to local (0, -300) over 0.5 s. The
        // machine fades out and its top collider is turned off so it cannot be used again. The
        // stars are brought up 2 s later.
        Quaternion q = Quaternion.identity;
        q.eulerAngles = new Vector3(0f, 0f, 180f);

        TweenRotation.Begin(stickUse.gameObject, 0.5f, q);
        TweenPosition.Begin(stickUse.gameObject, 0.5f, new Vector3(0, -300f, -1f));

        TweenAlpha.Begin(go_Machine, 0.5f, 0f);

        machineTop.GetComponent<Collider2D>().enabled = false;

        StartCoroutine(PlayLightAni(true, 2f));
    }

    /// <summary>
    /// 显示成品并跳转至下一步骤
    /// </summary>
    /// <param name="go"></param>
    private void GoToNextPage(GameObject go)
    {
        // Chooses the hand sprite that matches the player type; a type not listed leaves the name
        // unchanged.
        string tmpSpriteName = string.Empty;

        switch (MainGameMgr.Instance().playerType)
        {
            case PlayerType.Donut:
                tmpSpriteName += "s204_shou_3";
                break;
            case PlayerType.Cat:
                tmpSpriteName += "s204_shou_1";
                break;
            case PlayerType.Mouse:
                tmpSpriteName += "s204_shou_0";
                break;
            case PlayerType.Rabbit:
                tmpSpriteName += "s204_shou_2";
                break;
        }
        hand.spriteName = tmpSpriteName;
        hand.MakePixelPerfect();

        // Stars are sent back after 1 s and the button hides. The candy collider is turned off
        // while the stick becomes draggable, and after 3 s the hint flies from the stick to the
        // hand.
        StartCoroutine(PlayLightAni(false, 1f));
        go_NextBtn.SetActive(false);

        //提示手指飞入
        hand.GetComponent<TweenPosition>().Play();

        //提示手指在一段时间后引导玩家拿起糖果棒星星
        stickUse.EnableCandyCollider(false);
        stickUse.ActiveDrag(true);
        handTip.StartTip();
        StartCoroutine(ShowHandTipForStickUse(3f, stickUse.gameObject, hand.gameObject));
    }


    /// <summary>
    /// 从雪池里获取一个雪体（未使用的）
    /// </summary>
    /// <returns></returns>
    private GameObject GetSnowFormPool()
    {
        // When the cache is empty, 100 new children are created under go_SnowPool in one batch.
        // The first cached object then moves to the live list, and CreatSnow positions and
        // activates it.
        if (list_SnowCache.Count == 0)
        {
            for (int i = 0; i < snowPoolMax; i++)
            {
                GameObject snow = NGUITools.AddChild(go_SnowPool, prefab_Snow);
                snow.name = "snow";
                list_SnowCache.Add(snow);
            }
        }
        GameObject tmpGo = list_SnowCache[0];
        list_SnowCache.RemoveAt(0);
        list_Snow.Add(tmpGo);
        return tmpGo;
    }


    /// <summary>
    /// 回收雪（要与功能中的外部调用并行）
    /// </summary>
    /// <param name="aNum">回收的数量</param>
    private void RecoverSnow(int aNum)
    {
        // Nothing is recycled unless at least aNum pieces are live. For example, 71 live pieces
        // with aNum 20 leave 51 live and 20 more cached, each one deactivated.
        if (list_Snow.Count < aNum)//雪总数小于回收的尺度则返回，不执行回收
        {
            return;
        }

        for (int i = 0; i < aNum; i++)
        {
            if (list_Snow[0])
            {
                list_Snow[0].SetActive(false);
                list_SnowCache.Add(list_Snow[0]);
                list_Snow.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// 删除雪
    /// </summary>
    /// <param name="go">删除的雪体</param>
    public void DeleteSnow(GameObject go)
    {
        // Public entry that drops an object from both lists, so neither RecoverSnow nor
        // GetSnowFormPool hands it out again.
        if (list_Snow.Contains(go))
        {
            list_Snow.Remove(go);
        }

        if (list_SnowCache.Contains(go))//感觉应该不会出现这样的情况，但还是写下比较保险
        {
            list_SnowCache.Remove(go);
        }
    }

    /// <summary>
    /// 创建雪（所有雪均从对象池子中获取）
    /// </summary>
    private void CreatSnow()
    {
        // Snow needs a held star; without one this frame spawns nothing.
        if (lightUse == null)
        {
            return;
        }
        // The integer Range(0, 2) returns 0 or 1, so a piece spawns on about half the calls.
        if (Random.Range(0, 2) == 0)
        {
            // The held star's type selects the list of sprite names, and one name is picked at
            // random.
            int tmpType = lightUse.GetSnowType();

            List<string> snowNames = FairyFlossMgr.Instance().GetSnowNames(tmpType);

            GameObject tmpGO = GetSnowFormPool();
            UISprite snowSprite = tmpGO.GetComponent<UISprite>();
            snowSprite.depth = 3;
            int tmpIndex = Random.Range(0, snowNames.Count);
            snowSprite.spriteName = snowNames[tmpIndex];
            Vector3 pos = lightUse.transform.localPosition;
            // The integer offset runs from -70 to 69. The piece starts 100 above the star and is
            // pushed back in z by four times the offset's size; offset -30 gives x - 30 and z -
            // 120. A random drag of 5 to 15 sets how slowly it falls.
            int offset = Random.Range(-70, 70);
            float forceOffset = Random.Range(5f, 15f);
            tmpGO.GetComponent<Rigidbody>().drag = forceOffset;
            pos.x = pos.x + offset;
            pos.y = pos.y + 100f;
            pos.z = pos.z - Mathf.Abs(offset * 4);
            tmpGO.transform.localPosition = pos;
            tmpGO.SetActive(true);
            snowSprite.MakePixelPerfect();
            // The 0.7 scale is applied after MakePixelPerfect, so it shrinks the native sprite
            // size.
            snowSprite.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        }

        // Above 70 live pieces, the oldest 20 go back to the cache.
        if (list_Snow.Count > 70)//雪过多时从中移除雪体
        {
            RecoverSnow(20);
        }
    }

    /// <summary>
    /// 加速产生糖粉
    /// </summary>
    private void CreatPowder()
    {
        // A 1-in-30 chance per frame; at 60 fps that is about two pieces a second, so all 16 take
        // roughly eight seconds.
        if (UnityEngine.Random.Range(0, 30) == 0)
        {
            powderWind.ShowOne();
        }
    }


    private void OnAcceleration(AccelerationEvent e)
    {
        // Shows tipS[0] only while the acceleration flag is true.
        startAcceleration = e.bool_Value;

        if (startAcceleration)
        {
            tipS[0].SetActive(true);
        }
        else
        {
            tipS[0].SetActive(false);
        }
    }


    private void OnPowder(PowderEvent e)
    {
        startPowder = e.bool_Value;

        // When pouring stops, the stick tray follows after 2 s.
        if (!startPowder)
        {
			StartCoroutine(PlayStickAni(true, 2f));
        }
        else
        {
            if (FairyFlossMgr.Instance().currentColor != BottleColor.Mutli)
            {//普通颜色
                for (int i = 0; i < cloudS.Length; i++)
                {
                    // Alpha is zeroed before the tween so each cloud fades in from invisible to
                    // 0.7 over 2 s while it rotates.
                    var c = (Color32)FairyFlossMgr.Instance().GetCurrentBottleColorValue();
                    c.a = 0;
                    cloudS[i].color = c;
                    TweenAlpha.Begin(cloudS[i].gameObject, 2f, 0.7f);
                    TweenRotation tr = cloudS[i].GetComponent<TweenRotation>();
                    tr.Play();
                }
            }
            else
            {//混合色
                // Mixed sugar gives each cloud its own colour: blue, red, then green.
                var c = (Color32)FairyFlossMgr.Instance().GetBottleColorValue(BottleColor.Blue);
                c.a = 0;
                cloudS[0].color = c;
                TweenAlpha.Begin(cloudS[0].gameObject, 2f, 0.7f);
                TweenRotation tr1 = cloudS[0].GetComponent<TweenRotation>();
                tr1.Play();

                var c1 = (Color32)FairyFlossMgr.Instance().GetBottleColorValue(BottleColor.Red);
                c1.a = 0;
                cloudS[1].color = c1;
                TweenAlpha.Begin(cloudS[1].gameObject, 2f, 0.7f);
                TweenRotation tr2 = cloudS[1].GetComponent<TweenRotation>();
                tr2.Play();

                var c2 = (Color32)FairyFlossMgr.Instance().GetBottleColorValue(BottleColor.Green);
                c2.a = 0;
                cloudS[2].color = c2;
                TweenAlpha.Begin(cloudS[2].gameObject, 2f, 0.7f);
                TweenRotation tr3 = cloudS[2].GetComponent<TweenRotation>();
                tr3.Play();
            }
        }
    }

    private void OnChooseBottle(ChooseBottleEvent e)
    {
        bool isChosenBottle = false;
        Vector3 bottlePos = Vector3.zero;
        BottleColor aBottleColor = BottleColor.Null;

        // Every bottle is sent back first. If more than one reports chosen, the last one in the
        // array sets the position and colour.
        for (int i = 0; i < bottleS.Length; i++)
        {
            bottleS[i].GoBack();
            if (bottleS[i].IsChosen())
            {
                isChosenBottle = true;

                bottlePos = bottleS[i].transform.position;
                aBottleColor = bottleS[i].type;
            }
        }

        if (isChosenBottle)
        {
            // Spawns the in-use bottle where the chosen item sits. After a 2 s delay the machine
            // grows to 1.5 scale over 1 s. Nothing happens if no bottle is chosen.
            StartCoroutine(PlayBottleAni(false, 1f));
            CreatBottleUse(bottlePos, aBottleColor);
            TweenScale.Begin(go_Machine, 1f, new Vector3(1.5f, 1.5f, 1f)).delay = 2f;
        }
    }

    //创建一个糖棒
    private void OnChooseStick(ChooseStaickEvent e)
    {
        bool isChosenStick = false;
        Vector3 stickPos = Vector3.zero;
        StickColor aStickColor = StickColor.Null;
        StickItem tmpStickItem = null;

        for (int i = 0; i < stickS.Length; i++)
        {
            stickS[i].GoBack();
            if (stickS[i].IsChosen())
            {
                isChosenStick = true;
                tmpStickItem = stickS[i];
                stickPos = stickS[i].transform.position;
                aStickColor = stickS[i].type;
            }
        }

        // PlayStickAni with false sends every stick back after 1 s; the spawned stick starts at
        // the chosen item's position.
        if (isChosenStick)
        {
			StartCoroutine(PlayStickAni(false, 1f));
            CreatStickUse(stickPos, aStickColor);
        }
    }

    //开启滴雪动画
    private void OnChooseLight(ChooseLightEvent e)
    {
        // True marks a drag start. The held star becomes lightUse, while the other stars go back
        // to their first positions.
        if (e.bool_Value)
        {
            Vector3 totalPos = Vector3.zero;
            for (int i = 0; i < lightS.Length; i++)
            {
                if (lightS[i].IsChosen())
                {
                    lightUse = lightS[i];
                }
                else
                {
                    lightS[i].SetState(false);
                }
            }
            // Snow is switched on at once with a fresh 0.5 s countdown. The coroutine checks again
            // after 0.5 s and keeps it on only if a star is still held. The scatter sound loops
            // until the drag ends.
            StartCoroutine(SetStartCreatSnow(true));

            startCreatSnowTime = 0.5f;
            startCreatSnow = true;
            //撒雪声音的处理
            AudioMgr.Instance().Play("s204_sa", AudioMgr.SOUND_TYPE.OtherSound, true);

        }
        else
        {
            for (int i = 0; i < lightS.Length; i++)
            {
                // On release, every star except the one just held returns to its default position.
                if (lightUse != lightS[i])
                {
                    lightS[i].SetState(true);
                }
            }
            // Stopping right away here; a pending 0.5 second start then finds no star held
            // (lightUse is null) and leaves this stop in place.
            startCreatSnowTime = 0f;
            startCreatSnow = false;
            StartCoroutine(SetStartCreatSnow(false));
            lightUse = null;
            //撒雪声音的处理
            AudioMgr.Instance().Stop("s204_sa");

        }
    }

    /// <summary>
    /// With true, snow stays on after 0.5 s only if lightUse is still set; with false, it stops at
    /// once.
    /// </summary>
    private IEnumerator SetStartCreatSnow(bool aBool)
    {
        if (aBool)
        {
            yield return new WaitForSeconds(0.5f);
            startCreatSnow = lightUse != null;
        }
        else
        {
            startCreatSnow = false;
        }
    }

    private void CreatBottleUse(Vector3 pos, BottleColor aType)
    {
        // The bottle is parented to the UI camera and placed at the chosen item's world position.
        // If the prefab has no BottleUse, nothing further is set up.
        GameObject bottleUseGO = NGUITools.AddChild(UICamera.mainCamera.gameObject, prefab_BottleUse);
        bottleUseGO.transform.parent = UICamera.mainCamera.transform;
        bottleUseGO.transform.position = pos;
        bottleUse = bottleUseGO.GetComponent<BottleUse>();
        if (bottleUse != null)
        {
            bottleUse.SetBottleColor(aType);
            bottleUse.PlayMoveAni();
        }
    }

    private void CreatStickUse(Vector3 pos, StickColor aType)
    {
        //创建不同形状
        int shape = Random.Range(1, 4);
        GameObject stickUseGO = null;
        switch (shape)
        {
            case 1:
                stickUseGO = NGUITools.AddChild(UICamera.mainCamera.gameObject, prefab_StickUse_Sphere);
                break;
            case 2:
                stickUseGO = NGUITools.AddChild(UICamera.mainCamera.gameObject, prefab_StickUse_Capsule);
                break;
            case 3:
                stickUseGO = NGUITools.AddChild(UICamera.mainCamera.gameObject, prefab_StickUse_Heart);
                break;
            default:
                stickUseGO = NGUITools.AddChild(UICamera.mainCamera.gameObject, prefab_StickUse_Sphere);
                break;
        }
        Quaternion q = Quaternion.identity;
        // The new stick is tilted by -25 degrees before it is moved to the chosen item's world
        // position.
        q.eulerAngles = new Vector3(0f, 0f, -25f);
        stickUseGO.transform.localRotation = q;
        stickUseGO.transform.parent = UICamera.mainCamera.transform;
        stickUseGO.transform.position = pos;
        stickUse = stickUseGO.GetComponent<StickUse>();
        if (stickUse != null)
        {
            stickUse.Init(aType, 0f, this, shape);
            stickUse.PlayTsAni();
        }
    }

    private void InitBottle()
    {
        for (int i = 0; i < bottleS.Length; i++)
        {
            bottleS[i] = go_BottleS.transform.FindChild("newBottleItem" + i).FindChild("bottleItem").GetComponent<BottleItem>();
            // Child i gets enum value i + 1, so item 0 has value 1 and no item gets the value 0.
            bottleS[i].Init((BottleColor)(i + 1));
            UIEventListener.Get(bottleS[i].gameObject).onPress = OnBottlePress;
        }
    }

    private void InitStick()
    {
        for (int i = 0; i < stickS.Length; i++)
        {
            stickS[i] = go_StickS.transform.FindChild("newStickItem" + i).FindChild("stickItem").GetComponent<StickItem>();
            stickS[i].Init((StickColor)(i + 1));
            UIEventListener.Get(stickS[i].gameObject).onPress = OnStickPress;
        }
    }

    private void InitLight()
    {
        // Deals five distinct types out of 1 to 10 with no repeats. Picking index 3 from [1..10]
        // gives type 4 and leaves nine values to draw from.
        List<int> snowTypes = new List<int>();
        for (int i = 1; i < 11; i++)
        {
            snowTypes.Add(i);
        }

        for (int i = 0; i < lightS.Length; i++)
        {
            lightS[i] = go_LightS.transform.FindChild("lightItem" + i).GetComponent<LightItem>();

            int index = UnityEngine.Random.Range(0, snowTypes.Count);
            lightS[i].Init(snowTypes[index]);
            snowTypes.RemoveAt(index);
        }
    }

    private void OnBottlePress(GameObject go, bool isPressed)
    {
        // The hint hides while a bottle is pressed and returns on release if no colour has been
        // chosen yet.
        if (isPressed)
        {
            //点击时关闭手指动画
            handTip.StopTip();
        }
        else
        {
            if (FairyFlossMgr.Instance().currentColor == BottleColor.Null)
            {
                //没有选中颜色时开启手指动画
                handTip.StartTip();
            }
        }
    }

    private void OnStickPress(GameObject go, bool isPressed)
    {
        // Same rule as for bottles, checked against the chosen stick colour.
        if (isPressed)
        {
            handTip.StopTip();
        }
        else
        {
            if (FairyFlossMgr.Instance().currentStickColor == StickColor.Null)
            {
                handTip.StartTip();
            }
        }
    }

    //---------------------------动画播放事件----------------------
    private IEnumerator PlayBottleAni(bool isPlay, float delayTime)
    {
        // The sound and the hint start at once only when isPlay is true. In both cases the tray is
        // activated after the delay.
        if (isPlay)
        {
            //添加瓶子滚动声音的处理
            AudioMgr.Instance().Play("s204_pingzixialuo", AudioMgr.SOUND_TYPE.OtherSound, false);
			StartCoroutine(ShowHandTipForBottle(3f, bottleS[0].gameObject, go_Machine.transform.FindChild("up").gameObject));
        }
        yield return new WaitForSeconds(delayTime);

        go_BottleS.SetActive(true);
    }

	private IEnumerator PlayStickAni(bool isPlay, float delayTime)
	{
		// Waits first. Then it either reveals the stick tray with its sound and a hint from the
		// first stick to the machine top, or sends every stick back.
		yield return new WaitForSeconds(delayTime);
		if(isPlay)
		{
            AudioMgr.Instance().Play("s204_tanggui", AudioMgr.SOUND_TYPE.OtherSound, false);
			go_StickS.SetActive(isPlay);
			StartCoroutine(ShowHandTipForStick(3f, stickS[ 0 ].gameObject, go_Machine.transform.FindChild("up").gameObject));
		}else
		{
			for( int i=0; i<stickS.Length; i++ )
				stickS[ i ].GoBack();
		}
	}
	
	private IEnumerator PlayLightAni(bool isPlay, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);

		// After the delay, the stars either move to their default spot with colliders on, or
		// return to their first position with colliders off.
		if(isPlay)
		{
			for(int i=0; i<lightS.Length; i++)
            {
                lightS[i].SetState(true);
                lightS[i].GetComponent<Collider2D>().enabled = true;
			}
		}else
		{
			for(int i=0; i<lightS.Length; i++)
            {
                lightS[i].SetState(false);
                lightS[i].GetComponent<Collider2D>().enabled = false;
			}
		}
    }


    //-------------------------------------提示事件--------------
    //教学该怎么选手指的提示
    private IEnumerator ShowHandTipForBottle(float delay, GameObject startGo, GameObject targetGo)
    {
        //开启教学提示手指的动画
        handTip.StartTip();
        yield return new WaitForSeconds(delay);

        //提示飞行路线
        Vector3 newPos = targetGo.transform.position;
        handTip.BeginToTarget(startGo.transform.position, 1f, newPos);
    }

    //教学该怎么选手指的提示
    private IEnumerator ShowHandTipForStick(float delay, GameObject startGo, GameObject targetGo)
    {
        //开启教学提示手指的动画
        handTip.StartTip();
        yield return new WaitForSeconds(delay);

        //提示飞行路线
        Vector3 newPos = targetGo.transform.position;
        handTip.BeginToTarget(startGo.transform.position, 1f, newPos);
    }

    //教学该怎么选手指的提示
    private IEnumerator ShowHandTipForStickUse(float delay, GameObject startGo, GameObject targetGo)
    {
        //开启教学提示手指的动画
        handTip.StartTip();
        yield return new WaitForSeconds(delay);

        //提示飞行路线
        Vector3 newPos = targetGo.transform.position;
        handTip.BeginToTarget(startGo.transform.position, 1f, newPos);
    }
    //------------------------------------------------------------

    private void OnGameOver(FairyFlossGameOverEvent e)
    {
        //停止提示
        handTip.StopTip();

        // The stick moves in world space to 0.5 above the hand over 0.2 s, following the time
        // scale. The hand then carries it away.
        Vector3 newPos = hand.transform.position;
        newPos.y += 0.5f;
        TweenPosition tp = TweenPosition.Begin(stickUse.gameObject, 0.2f, newPos, true);
        tp.ignoreTimeScale = false;

        tp.AddOnFinished(HandGoDefault);
    }

    private void HandGoDefault()
    {
        Vector3 newPos = hand.transform.position;
        newPos.y -= 2f;
        // Parenting the stick to the hand makes it ride along as the hand drops 2 units over 1 s.
        // The game-over character is spawned after that.
        stickUse.transform.parent = hand.transform;
        TweenPosition.Begin(hand.gameObject, 1f, newPos, true).AddOnFinished(CreatGameOverPlayer);
    }

    private void CreatGameOverPlayer()
    {
        tp_PlayerPos.AddOnFinished(ShowPlayer);
        tp_PlayerPos.Play();

        // Loads the character prefab by name from Resources and resets its local transform under
        // the anchor. Passing the stick and candy sprite names lets the character show the same
        // candy.
        GameObject go = Resources.Load(MainGameMgr.Instance().GetGameOverPlayerResourecName()) as GameObject;

        GameObject instGO = GameObject.Instantiate(go);

        GameOverPlayerController script = instGO.GetComponent<GameOverPlayerController>();

        instGO.transform.parent = tp_PlayerPos.transform;
        instGO.transform.localPosition = Vector3.zero;
        instGO.transform.localScale = Vector3.one;
        instGO.transform.localRotation = Quaternion.identity;

        script.Play3Ani(stickUse.GetStickSpriteName(), stickUse.GetCandySpriteName());
    }

    private void ShowPlayer()
    {
        btnPanel.ShowPanel(3f);
    }
}
