/*
 * Runs an animal-matching climb game. Awake builds eight floors, each with a random animal, and
 * spawns the chosen player character. Start pauses play for an intro. Update then walks the player
 * side to side and, at each edge, scrolls the floors down one floor height while the player
 * climbs. When the player touches a box, an event pauses play, opens that floor's box and fills
 * three answer buttons with names from GameRoomMgr. A correct pick lights a star and resumes
 * walking, and a completion event shows the win panel. GameRoomMgr.GamePause is the shared flag
 * that stops Update's movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 游戏场景.
/// </summary>
public class GameRoom : MonoBehaviour {
    public RollingSubtitles rolling;
    public GameObject go_Floors;
    public GameObject go_Machine;
    public GameObject go_Screen;
    public GameObject go_Star;
    public GameObject go_WinLight;
    /// <summary>
    /// The three answer buttons; InitAnimalBtnWithFloor fills them only when the manager returns
    /// exactly this many names.
    /// </summary>
    public GameAnimalBtn[] animalBtnS = new GameAnimalBtn[3];
    /// <summary>
    /// One star per correct answer, taken from children named star1 to star8 and hidden until
    /// earned.
    /// </summary>
    private UISprite[] starS = new UISprite[8];

    /// <summary>
    /// The eight floors, found as children named "1" to "8" under go_Floors.
    /// </summary>
    private GameRoomFloor[] floorS = new GameRoomFloor[8];

    public BtnPanel btnPanel;

    public ParticleSystem starEffect;

    private GameRoomPlayer player;
    /// <summary>
    /// 玩家出生地.
    /// </summary>
    private Vector3 playerPos = new Vector3(-360, -70, 0);
    /// <summary>
    /// 玩家方向.
    /// </summary>
    private bool playerLeft;

    /// <summary>
    /// Counts finished climbs, starting at 1, and is increased each time a full floor height has
    /// scrolled.
    /// </summary>
    private int currentFloorNum = 1;

    /// <summary>
    /// Distance go_Floors scrolls down for one climb; tmpFloorHeight tracks progress through it
    /// from 0 up to this value.
    /// </summary>
    private float floorHeght = 390;

    private float tmpFloorHeight;

    private Vector3 tmpV3 = Vector3.zero;

    private void Awake()
    {
        // Page and level tracking, paired with the matching end calls in OnDestroy.
        Umeng.Analytics.PageBegin("gamecentre1"); //统计页面
        Umeng.GA.StartLevel("gamecentre1"); //开始关卡

        // Floors go first because InitFloors also sets up the rolling lights; InitPlayer needs
        // go_Screen to parent the spawned player.
        InitFloors();
        InitBtns();
        InitStars();
        InitEvent();
        InitPlayer();

        btnPanel.Init();

        currentFloorNum = 1;

        // Unpaused here, but Start pauses again until the intro coroutine has waited 1.5 seconds.
        GameRoomMgr.Instance().GamePause = false;

    }
    /// <summary>
    /// 初始化奖励节点.
    /// </summary>
    private void InitStars()
    {
        for (int i = 0; i < starS.Length; i++)
        {
            starS[i] = go_Star.transform.FindChild("star" + (i + 1)).GetComponent<UISprite>();
            starS[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 初始化按钮.
    /// </summary>
    private void InitBtns()
    {
        for (int i = 0; i < animalBtnS.Length; i++)
        {
            animalBtnS[i].Init();
            // Assigning rather than adding the handler means BtnsDefault can call InitBtns again
            // without stacking duplicate click handlers.
            UIEventListener.Get(animalBtnS[i].gameObject).onClick = BtnClick;
        }
    }
    /// <summary>
    /// 初始化玩家.
    /// </summary>
    private void InitPlayer()
    {
        string path = GameResourcePath.str_GameRoomPlayerPath;
        // The prefab name for the selected character is appended to the base resource folder path.
        switch (MainGameMgr.Instance().playerType)
        {
            case PlayerType.Donut:
                path += "gameRoom_Donut";
                break;
            case PlayerType.Cat:
                path += "gameRoom_Cat";
                break;
            case PlayerType.Mouse:
                path += "gameRoom_Mouse";
                break;
            case PlayerType.Rabbit:
                path += "gameRoom_Rabbit";
                break;
        }


        GameObject prefab = Resources.Load(path) as GameObject;
        GameObject g = Instantiate(prefab);

        if (g == null)
        {
            Debug.Log("nul");
        }
        // The player component is added at runtime; after parenting, rotation, position and scale
        // are reset so it sits at playerPos at unit scale inside go_Screen.
        player = g.AddComponent<GameRoomPlayer>();
        player.transform.parent = go_Screen.transform;
        player.transform.localRotation = Quaternion.identity;
        player.transform.localPosition = playerPos;
        player.transform.localScale = Vector3.one;
        // Init finds the Animator, so it must run before the Start coroutine calls
        // PlayAnimationWalk.
        player.Init();


    }
    /// <summary>
    /// 初始化事件.
    /// </summary>
    private void InitEvent()
    {
        // Both listeners are removed again in OnDestroy so the event manager keeps no handlers for
        // this destroyed room.
        EventMgr.Instance().AddListener<ActiveGameBoxEvent>(OnOpenGameBox);
        EventMgr.Instance().AddListener<GameRoomCompeleteEvent>(OnGameCompelete);
    }

    private void OnDestroy()
    {
        Umeng.Analytics.PageEnd("gamecentre1"); //统计页面
        Umeng.GA.FinishLevel("gamecentre1"); //结束关卡

        EventMgr.Instance().RemoveListener<ActiveGameBoxEvent>(OnOpenGameBox);
        EventMgr.Instance().RemoveListener<GameRoomCompeleteEvent>(OnGameCompelete);
    }
    /// <summary>
    /// 初始化层.
    /// </summary>
    private void InitFloors()
    {
        for (int i = 0; i < floorS.Length; i++)
        {
            floorS[i] = go_Floors.transform.FindChild((i + 1).ToString()).GetComponent<GameRoomFloor>();
            // Integer Random.Range excludes the upper bound, so the type is 1 to 5.
            int type = Random.Range(1, 6);
            List<string> namelist = GameRoomMgr.Instance().GetAnimalNamesWithType((AnimalType)type);
            int rand = Random.Range(0, namelist.Count);
            // Odd indexes get isLeft true, so floor 0's ladder sits on the right at x 360, where
            // the player, first walking right, starts its first climb.
            floorS[i].Init(i, (AnimalType)type, namelist[rand], i % 2 == 0 ? false : true);
        }

        rolling.InitLightS();
    }

    private void Start()
    {
        // Holds the player still while the intro coroutine runs.
        GameRoomMgr.Instance().GamePause = true;
        StartCoroutine(GameStart());
    }
    private IEnumerator GameStart()
    {
        yield return new WaitForSeconds(1.5f);
        player.PlayAnimationWalk();
        GameRoomMgr.Instance().GamePause = false;
    }

    private void Update()
    {


        if (GameRoomMgr.Instance().GamePause)
        {
            return;
        }
        // Movement is only processed while the player is inside x -380 to 380.
        if (player.transform.localPosition.x <= 380 && player.transform.localPosition.x >= -380)
        {

            if (player.GetState() == GameRoomAnimalState.climbup)
            {
                Vector3 v = go_Floors.transform.localPosition;
                // Steps are 4 units per frame, and the last step is clamped to land exactly on
                // 390; after 97 steps of 4 (388), the next step is 2, reaching 390.
                if (tmpFloorHeight + 4 > floorHeght)
                {
                    v.y -= floorHeght - tmpFloorHeight;
                    tmpFloorHeight += floorHeght - tmpFloorHeight;
                }
                else
                {
                    v.y -= 4;
                    tmpFloorHeight += 4;
                }

                go_Floors.transform.localPosition = v;

                // Once a full floor height has scrolled, the player goes back to walking, progress
                // resets and the floor count rises.
                if (tmpFloorHeight >= floorHeght)
                {
                    player.PlayAnimationWalk();
                    tmpFloorHeight = 0;
                    currentFloorNum++;
                }
            }

            // The state is read again here, so in the frame a climb ends, the player also takes
            // its first walking step.
            if (player.GetState() == GameRoomAnimalState.Walk)
            {

                tmpV3 = playerLeft ? Vector3.left : Vector3.right;
                // Translate moves the player 0.3 units per second in the current facing direction.
                player.transform.Translate(tmpV3 * Time.deltaTime * 0.3f);

                // Reaching x 360 while walking right starts a climb, mirrors the sprite by
                // negating its x scale and reverses direction; x -360 while walking left does the
                // same on the other side.
                if (player.transform.localPosition.x >= 360 && playerLeft == false)
                {
                    if (player.GetState() != GameRoomAnimalState.climbup)
                    {
                        player.PlayAnimationClimbup();
                    }
                    Vector3 sca = player.transform.localScale;
                    sca.x = -sca.x;
                    player.transform.localScale = sca;

                    playerLeft = true;
                }
                else if (player.transform.localPosition.x <= -360 && playerLeft == true)
                {
                    if (player.GetState() != GameRoomAnimalState.climbup)
                    {
                        player.PlayAnimationClimbup();
                    }
                    Vector3 sca = player.transform.localScale;
                    sca.x = -sca.x;
                    player.transform.localScale = sca;

                    playerLeft = false;
                }


            }
        }



    }

    /// <summary>
    /// 按钮点击.
    /// </summary>
    /// <param name="go">Go.</param>
    private void BtnClick(GameObject go)
    {
        for (int i = 0; i < animalBtnS.Length; i++)
        {
            if (go == animalBtnS[i].gameObject)
            {
                // A wrong pick only plays the wrong sound inside CheckResult, so the buttons stay
                // active for another try.
                if (CheckResult(animalBtnS[i].GetAnimalName()))
                {
                    GetOneStar();
                    StartCoroutine(BtnsDefault());
                }
            }
        }
    }
    /// <summary>
    /// 初始化按钮.
    /// </summary>
    /// <returns>The animal button with number.</returns>
    /// <param name="floorNum">Floor number.</param>
    private IEnumerator InitAnimalBtnWithFloor(int floorNum)
    {

        yield return new WaitForSeconds(1);
        List<string> list_AnimalNames = GameRoomMgr.Instance().GetAnimalNamesWithFloor(floorNum);
        // If the name count does not match the number of buttons, the buttons keep their previous
        // animals.
        if (list_AnimalNames.Count == animalBtnS.Length)
        {
            for (int i = 0; i < animalBtnS.Length; i++)
            {
                // Buttons appear 0, 0.3 and 0.6 seconds apart.
                StartCoroutine(ResetAnimalBtn(i, list_AnimalNames[i], i * 0.3f));
            }
        }
    }
    /// <summary>
    /// 设置按钮.
    /// </summary>
    /// <returns>The animal button.</returns>
    /// <param name="index">Index.</param>
    /// <param name="name">Name.</param>
    /// <param name="time">Time.</param>
    IEnumerator ResetAnimalBtn(int index, string name, float time)
    {
        yield return new WaitForSeconds(time);
        AudioMgr.Instance().Play("s207_showpictures", AudioMgr.SOUND_TYPE.OtherSound, false);
        animalBtnS[index].SetAnimal(name);
        // Each button is locked as it appears; when the last one (index 2) appears, all buttons
        // are unlocked together, so none can be clicked before the full set is shown.
        animalBtnS[index].DisableClick(true);
        if (index == animalBtnS.Length - 1)
        for (int i = 0; i < animalBtnS.Length; i++)
        {

               animalBtnS[i].DisableClick(false);

        }
    }
    /// <summary>
    /// 设置按钮为默认.
    /// </summary>
    /// <returns>The animal button default.</returns>
    IEnumerator BtnsDefault()
    {
        yield return new WaitForSeconds(1);
        // Shrinks the open box back down one second after the correct answer.
        GameRoomMgr.Instance().curGameRoomFloor.PlayBoxAni(false);

        player.PlayAnimationWalk();
        GameRoomMgr.Instance().GamePause = false;


        // Re-initialises the buttons and re-registers their click handlers for the next question.
        InitBtns();
    }
    /// <summary>
    /// 检查结果.
    /// </summary>
    /// <returns><c>true</c>, if result was checked, <c>false</c> otherwise.</returns>
    /// <param name="str">String.</param>
    private bool CheckResult(string str)
    {
        string realName = GameRoomMgr.Instance().curGameRoomFloor.GetAnimalName();

        // Ordinal, case-sensitive comparison with the current floor's stored animal name.
        if (str.Equals(realName))
        {
            for (int i = 0; i < animalBtnS.Length; i++)
            {
                // Locking every button here stops a second click from scoring again before
                // BtnsDefault runs.
                animalBtnS[i].DisableClick(true);
            }
            // Flashes the border lights for 2 seconds.
            rolling.Play(true, 2);
            AudioMgr.Instance().Play("s207_right", AudioMgr.SOUND_TYPE.OtherSound, false);
            return true;
        }
        else
        {
            AudioMgr.Instance().Play("s207_wrong", AudioMgr.SOUND_TYPE.OtherSound, false);
            return false;
        }
    }
    /// <summary>
    /// 开启游戏盒子.
    /// </summary>
    private void OnOpenGameBox(ActiveGameBoxEvent e)
    {
        // Pausing stops Update from moving the player while the question is shown.
        GameRoomMgr.Instance().GamePause = true;
        player.PlayAnimationWait();

        StartCoroutine(OnOpenGameBox());
    }

    private IEnumerator OnOpenGameBox()
    {
        yield return new WaitForSeconds(0.5f);
        GameRoomMgr.Instance().curGameRoomFloor.PlayBoxAni(true);
        int floor = GameRoomMgr.Instance().curGameRoomFloor.GetFloor();
        // The box opens 0.5 seconds after the event and the first button shows 1 second later, so
        // about 1.5 seconds in total.
        StartCoroutine(InitAnimalBtnWithFloor(floor));
    }

    private void OnGameCompelete(GameRoomCompeleteEvent e)
    {
        GameRoomMgr.Instance().GamePause = true;
        go_WinLight.SetActive(true);
        player.PlayAnimationCheer();


        // A 1000-second run keeps the lights flashing for the rest of the win screen.
        rolling.Play(true, 1000);

        btnPanel.ShowPanel(2);


    }

    /// <summary>
    /// Plays the particle effect at the star position GetOneStar last set.
    /// </summary>
    public void StarAniOver()
    {
        starEffect.Play();
    }



    private void GetOneStar()
    {
        for (int i = 0; i < starS.Length; i++)
        {
            // Activates the first hidden star; once all eight are shown, further correct answers
            // add no star.
            if (starS[i].gameObject.activeSelf == false)
            {
                TweenScale ts = starS[i].GetComponent<TweenScale>();
                starS[i].gameObject.SetActive(true);
                ts.Play();
                // Moves the shared effect to this star so StarAniOver plays it there.
                starEffect.transform.position = starS[i].transform.position;

                break;
            }
        }
    }
}
