/*
 * Runs a level built around a box of faces. Each round, face prefabs and their matching
 * backgrounds are spawned inside the box at random and tweened out along named iTween paths, and a
 * helper hand appears once. Update polls static flags: open spins the box, which replaces the
 * faces and advances the visible fire line segment. The static round counter Count reaching 4
 * lights the match and fuse, a chain of timed Invoke calls, and the fuse's end sets box, which
 * makes Update shrink the scene and call Over. Over opens the button panel and starts particles
 * and a looping fireworks-sound coroutine that OnDestroy stops while also resetting the static
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxScript : MonoBehaviour
{
    public List<GameObject> biaoqing;
    public List<GameObject> beijing;
    private GameObject myGameObj;
    private GameObject mygame;
    private GameObject mys;
    /// <summary>
    /// Number of faces in the current round, 1 to 3, chosen by RandomFG; it is static, so every
    /// BoxScript shares one value.
    /// </summary>
    public static int i;
    public GameObject Huochai;
    /// <summary>
    /// Static round counter read by RandomFG, Update and DoHiddenBoxAndStopRotation; the value 4 is
    /// the finale that enables the match and lights the fuse. OnDestroy resets it to 0 because
    /// static values outlive this object.
    /// </summary>
    public static int Count;
    /// <summary>
    /// Update treats an exact local y scale of 0 on this object as the signal to start the closing
    /// shrink.
    /// </summary>
    public GameObject Line;
    public GameObject Sceneobj;
    public GameObject Person;
    public GameObject Safety_Fuse_Line;

    public GameObject fireGameObject;

    /// <summary>
    /// Fire line segments shown one at a time by DoHiddenBoxAndStopRotation; only indexes 0, 1 and
    /// 3 are touched, so the list needs at least four entries.
    /// </summary>
    public List<GameObject> _fireLineList = new List<GameObject>();
    /// <summary>
    /// Particle objects switched by Over, StartFireworks and EndFireworks, which between them use
    /// indexes 0 to 8.
    /// </summary>
    public List<GameObject> _particalList = new List<GameObject>();
    /// <summary>
    /// Static request to spin the box; Update consumes it on the next frame and clears it.
    /// </summary>
    public static Boolean open = false;
    private int facesLeft = 7;
    /// <summary>
    /// Earliest Time.time at which PanduanTime may run. PanduanTime pushes it far into the future
    /// after running and xuanzhuan resets it to 0, so the faces are tweened once per round.
    /// </summary>
    private float WaitTime = 0.8f;

    /// <summary>
    /// Static request to light the fuse; Update calls DoFireStart and clears it.
    /// </summary>
    public static bool isStartDoFire;

    public enum Screen_Type
    {
        Screen_2048,
        Screen_1920
    }

    public GameObject s209_fab_scene;
    public GameObject _s209_box_object;
    public GameObject _s209_lizi_newLevel;
    public GameObject _s209_hand_helper;
    public static bool _isShowHand = false;
    /// <summary>
    /// Target for the helper hand's TweenPosition, chosen by PanduanTime from the round's face
    /// count and read by DoMoveHand.
    /// </summary>
    private Vector3 _hand_helper_to_position;
    /// <summary>
    /// Set when the fuse finishes (AnimationEnd) or Line's y scale reaches 0; while true, Update
    /// hides the hands, shrinks the scene and schedules Over.
    /// </summary>
    private bool box = false;

    private Animator myAni;

    public GameObject _boxObject;
    /// <summary>
    /// Indexes 0 to 3 hold one hand per animal in the order duona, binggantu, xiangguoshu,
    /// hanbaocat, which differs from the Animal_Type order; index 4 is a second hand moved for
    /// every animal.
    /// </summary>
    public List<GameObject> _handList;

    /// <summary>
    /// Makes DoFireStart run its body once, since Update can schedule it many times.
    /// </summary>
    private bool isFirstStartFire = false;
    /// <summary>
    /// Set by DoMoveHand; after that PanduanTime no longer schedules the helper hand.
    /// </summary>
    private bool isFirstMoveHand = false;

    public enum Animal_Type
    {
        duona,
        hanbaocat,
        xiangguoshu,
        binggantu,
    }

    private Screen_Type currentScreen;
    public BtnPanel btnPanel;
    public Animal_Type currentType;
    private GameObject huo;
    public Camera curCamera;
    GameObject[] AllCell;
    /// <summary>
    /// 0 while waiting, 1 after ChangeFisrstLauch, 2 once Update has run PanduanTime for it.
    /// </summary>
    public int firstLaunch = 0;
    /// <summary>
    /// Lets Over run its setup once.
    /// </summary>
    private bool overFlag = false;
    /// <summary>
    /// The faces spawned in the current round; PanduanTime infers the round size from which of
    /// these are non-null.
    /// </summary>
    private GameObject mys1;
    private GameObject mys2;
    private GameObject mys3;

    // Use this for initialization
    void Start()
    {
        btnPanel.Init();
        

        // A sorting order of 10 draws the new-level particles above sprites with lower orders in
        // the same layer.
        _s209_lizi_newLevel.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 10;

        AudioMgr.Instance().Play("shoppingmall_bg_game", AudioMgr.SOUND_TYPE.BackgroundMusic, true);

        // Find matches by exact name among active objects only.
        huo = GameObject.Find("s209_huo").gameObject;

        // Maps the player's character to Animal_Type, which picks the hand in DoFireHandMove and
        // DoFireHandExit; a player type outside these four leaves currentType as it was.
        if (MainGameMgr.Instance().playerType.Equals(PlayerType.Cat))
        {
            currentType = Animal_Type.hanbaocat;
        }
        else if (MainGameMgr.Instance().playerType.Equals(PlayerType.Donut))
        {
            currentType = Animal_Type.duona;
        }
        else if (MainGameMgr.Instance().playerType.Equals(PlayerType.Mouse))
        {
            currentType = Animal_Type.xiangguoshu;
        }
        else if (MainGameMgr.Instance().playerType.Equals(PlayerType.Rabbit))
        {
            currentType = Animal_Type.binggantu;
        }

        float width = Screen.width;

        // Only an exact width of 1090 pixels selects Screen_1920 and puts the match at local y 11;
        // any other width uses Screen_2048 and y 6.9, keeping x and z.
        if (width == 1090)
        {
            currentScreen = Screen_Type.Screen_1920;
            Huochai.gameObject.transform.localPosition = new Vector3(Huochai.gameObject.transform.localPosition.x,
                11f, Huochai.gameObject.transform.localPosition.z);
        }
        else
        {
            currentScreen = Screen_Type.Screen_2048;
            Huochai.gameObject.transform.localPosition = new Vector3(Huochai.gameObject.transform.localPosition.x,
                6.9f, Huochai.gameObject.transform.localPosition.z);
        }

        // Spawns the first round's faces before any spin.
        RandomFG();

        box = false;
    }

    /// <summary>
    /// Clears the previous round and spawns the next one. Instantiated objects get "(Clone)" in
    /// their names, so this removes spawned faces and backgrounds while keeping the box's own
    /// children; at Count 4 nothing is removed. Setting WaitTime to 0 lets the PanduanTime call
    /// scheduled by DoBoxRotation tween the new faces.
    /// </summary>
    public void xuanzhuan()
    {
        // Destroy takes effect at the end of the frame, so childCount stays stable during the loop
        // and the faces RandomFG adds afterwards are never visited.
        for (int k = (transform.gameObject.transform.childCount - 1); k >= 0; k--)
        {
            if (transform.gameObject.transform.GetChild(k).gameObject.name.Contains("Clone"))
            {
                if (Count != 4)
                {
                    Destroy(transform.gameObject.transform.GetChild(k).gameObject);
                }
            }
        }
        RandomFG();
        WaitTime = 0f;
    }

    /// <summary>
    /// Sets open when any object tagged cell has a child, which makes Update spin the box; with no
    /// children anywhere, open keeps its prior value.
    /// </summary>
    void Finish()
    {
        AllCell = GameObject.FindGameObjectsWithTag("cell");

        for (int i = 0; i < AllCell.Length; i++)
        {
            foreach (Transform child in AllCell[i].transform)
            {
                open = true;
                Debug.Log(child);
                if (child == null)
                {
                    open = false;
                }
            }
        }
    }

    /// <summary>
    /// Runs two seconds after Update sees open. It hides the hint hand and particles, refreshes the
    /// faces through xuanzhuan and plays the spin; the fire line swaps at 0.4 s and the new faces
    /// tween at 0.8 s, which works because xuanzhuan set WaitTime to 0.
    /// </summary>
    void DoBoxRotation()
    {
        AudioMgr.Instance().Play("s209_boxturn", AudioMgr.SOUND_TYPE.OtherSound, false);
        _s209_hand_helper.SetActive(false);
        _s209_lizi_newLevel.SetActive(false);
        xuanzhuan();
        _boxObject.SetActive(true);
        tk2dSpriteAnimator _sprieAnimator = _boxObject.GetComponent<tk2dSpriteAnimator>();
        _sprieAnimator.Play("Box_rotation");
        Invoke("DoHiddenBoxAndStopRotation", 0.4f);
        Invoke("PanduanTime", 0.8f);
    }

    /// <summary>
    /// Hides the spinning box and advances the fire line by round: Count 0 shows segment 0, 1 swaps
    /// 0 for 1, 2 swaps 1 for 3, and 3 swaps 3 for the safety fuse. Any other count only hides the
    /// box.
    /// </summary>
    void DoHiddenBoxAndStopRotation()
    {
        _boxObject.SetActive(false);
        switch (Count)
        {
            case 0:
                _fireLineList[0].SetActive(true);
                break;
            case 1:
                _fireLineList[0].SetActive(false);
                _fireLineList[1].SetActive(true);
                break;
            case 2:
                _fireLineList[1].SetActive(false);
                _fireLineList[3].SetActive(true);
                break;
            case 3:
                _fireLineList[3].SetActive(false);
                Safety_Fuse_Line.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Plays the fuse's burn state directly; DoFireLineStartMove schedules this 0.4 s after
    /// lighting.
    /// </summary>
    public void StartFireLineAnimation()
    {
        Animator _animator = Safety_Fuse_Line.GetComponent<Animator>();
        _animator.Play("s209_act_line_burn");
    }


    // Update is called once per frame
    void Update()
    {
        // Moving to 2 keeps this first face tween to a single frame.
        if (firstLaunch == 1)
        {
            PanduanTime();
            firstLaunch = 2;
        }

        // At Count 4 the finale block below takes over, so only earlier rounds spin the box.
        if (open)
        {
            if (Count != 4)
            {
                _s209_lizi_newLevel.SetActive(true);

                Invoke("DoBoxRotation", 2f);
            }

            open = false;
        }


        // Runs on every frame while Count is 4, so both Invoke calls are scheduled repeatedly;
        // isFirstStartFire keeps the fuse from relighting. Enabling the collider and full alpha
        // undoes the faded, disabled state huochai sets in its Start.
        if (Count == 4)
        {
            _s209_lizi_newLevel.SetActive(true);
            Huochai.GetComponent<BoxCollider>().enabled = true;
            Huochai.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            Invoke("DoFireHandMove", 2f);
            Invoke("DoFireStart", 3f);
        }

        // Needs an exact zero; a scale that only approaches zero does not trigger it.
        if (Line.transform.localScale.y == 0)
        {
            box = true;
        }

        if (box)
        {
            for (int k = 0; k < _handList.Count; k++)
            {
                _handList[k].SetActive(false);
            }

            // The shrink stops once the scene's x scale falls below 0.8. Each second the scene
            // loses 0.18 scale and drops 1.66 units and the box loses 0.16 and drops 0.88, so from
            // a scale of 1 it takes about 1.1 s.
            if (s209_fab_scene.transform.localScale.x >= 0.8f)
            {
                s209_fab_scene.transform.localScale -= new Vector3(0.18f * Time.deltaTime, 0.18f * Time.deltaTime, 0f);
                _s209_box_object.transform.localScale -= new Vector3(0.16f * Time.deltaTime, 0.16f * Time.deltaTime, 0f);
                _s209_box_object.transform.localPosition -= new Vector3(0f, 0.88f * Time.deltaTime, 0f);
                s209_fab_scene.transform.localPosition -= new Vector3(0f, 1.66f * Time.deltaTime, 0f);
            }
            // Scheduled on every frame while box is true; overFlag limits Over's setup to the
            // first call.
            Invoke("Over", 4f);
        }

        if (isStartDoFire)
        {
            DoFireStart();
            isStartDoFire = false;
        }

        // A drag hides the helper hand; the static flag is cleared once it is hidden.
        if (_isShowHand)
        {
            _s209_hand_helper.SetActive(false);
            _isShowHand = false;
        }
    }

    /// <summary>
    /// Tweens the hand for the player's animal and the shared hand at index 4 toward the match;
    /// _handList needs five entries.
    /// </summary>
    void DoFireHandMove()
    {
        if (currentType.Equals(Animal_Type.duona))
        {
            _handList[0].GetComponent<TweenPosition>().enabled = true;
            _handList[0].GetComponent<TweenPosition>().to = new Vector3(7.857466f, -11.00f, -1.37f);
        }
        else if (currentType.Equals(Animal_Type.binggantu))
        {
            _handList[1].GetComponent<TweenPosition>().enabled = true;
            _handList[1].GetComponent<TweenPosition>().to = new Vector3(7.857466f, -11.00f, -1.37f);
        }
        else if (currentType.Equals(Animal_Type.xiangguoshu))
        {
            _handList[2].GetComponent<TweenPosition>().enabled = true;
            _handList[2].GetComponent<TweenPosition>().to = new Vector3(7.857466f, -11.00f, -1.37f);
        }
        else if (currentType.Equals(Animal_Type.hanbaocat))
        {
            _handList[3].GetComponent<TweenPosition>().enabled = true;
            _handList[3].GetComponent<TweenPosition>().to = new Vector3(7.857466f, -11.00f, -1.37f);
        }

        _handList[4].GetComponent<TweenPosition>().enabled = true;
        _handList[4].GetComponent<TweenPosition>().to = new Vector3(6.3f, -8.5f, 1);
    }

    /// <summary>
    /// Lights the fuse once: shows the flame, starts its path chain and plays the fuse sound. Both
    /// the Count 4 timer and isStartDoFire lead here.
    /// </summary>
    void DoFireStart()
    {
        if (!isFirstStartFire)
        {
            fireGameObject.SetActive(true);
            DoFireLineStartMove();
            AudioMgr.Instance().Play("s209_fireline", AudioMgr.SOUND_TYPE.OtherSound, false);
            isStartDoFire = false;
            isFirstStartFire = true;
        }
    }


    /// <summary>
    /// Moves the same hands as DoFireHandMove back out, 5 units further left for the animal hand
    /// and 4 for the shared one.
    /// </summary>
    void DoFireHandExit()
    {
        if (currentType.Equals(Animal_Type.duona))
        {
            _handList[0].GetComponent<TweenPosition>().enabled = true;
            _handList[0].GetComponent<TweenPosition>().to = new Vector3(2.857466f, -11.30436f, -1.37f);
        }
        else if (currentType.Equals(Animal_Type.binggantu))
        {
            _handList[1].GetComponent<TweenPosition>().enabled = true;
            _handList[1].GetComponent<TweenPosition>().to = new Vector3(2.857466f, -11.30436f, -1.37f);
        }
        else if (currentType.Equals(Animal_Type.xiangguoshu))
        {
            _handList[2].GetComponent<TweenPosition>().enabled = true;
            _handList[2].GetComponent<TweenPosition>().to = new Vector3(2.857466f, -11.30436f, -1.37f);
        }
        else if (currentType.Equals(Animal_Type.hanbaocat))
        {
            _handList[3].GetComponent<TweenPosition>().enabled = true;
            _handList[3].GetComponent<TweenPosition>().to = new Vector3(2.857466f, -11.30436f, -1.37f);
        }

        _handList[4].GetComponent<TweenPosition>().enabled = true;
        _handList[4].GetComponent<TweenPosition>().to = new Vector3(2.3f, -8.5f, 1);
    }

    /// <summary>
    /// Shows the result panel, lowers the box sprite to sorting order 1, hides the match, turns on
    /// particles 0 to 2 and starts the fireworks-sound loop, all once through overFlag;
    /// StartFireworks is scheduled on every call, outside that guard.
    /// </summary>
    void Over()
    {
        if (!overFlag)
        {
            btnPanel.ShowPanel(10f);
            SpriteRenderer _spriteRenderer = _s209_box_object.GetComponent<SpriteRenderer>();
            _spriteRenderer.sortingOrder = 1;
            Huochai.SetActive(false);
            _particalList[0].SetActive(true);
            _particalList[1].SetActive(true);
            _particalList[2].SetActive(true);
            StartCoroutine("DoStartFireWork");
            overFlag = true;
        }

        Invoke("StartFireworks", 2.5f);
    }

    /// <summary>
    /// Loops until stopped, alternating ready and fire sounds with gaps of 0.1, 0.2, 0.2, 0.3, 0.3
    /// and so on up to 0.7 s, so one pass lasts 4.8 s; the last ready sound is s209_ready3. Each
    /// gap counts down by Time.deltaTime one frame at a time, so it can run slightly long.
    /// OnDestroy stops it by the same string name.
    /// </summary>
    IEnumerator DoStartFireWork()
    {
        while (true)
        {
            for (float i = 0.1f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_ready1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.2f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_fire1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.2f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_ready1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.3f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_fire1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.3f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_ready1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.4f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_fire1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.4f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_ready1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.5f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_fire1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.5f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_ready1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.6f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_fire1", AudioMgr.SOUND_TYPE.OtherSound, false);

            for (float i = 0.6f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }

            AudioMgr.Instance().Play("s209_ready3", AudioMgr.SOUND_TYPE.OtherSound, false);
            for (float i = 0.7f; i > 0; i -= Time.deltaTime)
            {
                yield return 0;
            }
            AudioMgr.Instance().Play("s209_fire1", AudioMgr.SOUND_TYPE.OtherSound, false);
        }
    }

    /// <summary>
    /// Plays a single ready sound outside the loop.
    /// </summary>
    public void DoStartPlayFireWork()
    {
        AudioMgr.Instance().Play("s209_ready1", AudioMgr.SOUND_TYPE.OtherSound, false);
    }

    /// <summary>
    /// Turns on particles 4 to 6 and schedules GameOver ten seconds later.
    /// </summary>
    public void StartFireworks()
    {
        _particalList[4].SetActive(true);
        _particalList[5].SetActive(true);
        _particalList[6].SetActive(true);
        Invoke("GameOver", 10);
    }

    public void GameOver()
    {
    }

    /// <summary>
    /// Switches off and destroys particles 3 to 5, then turns on 6 to 8.
    /// </summary>
    public void EndFireworks()
    {
        _particalList[3].SetActive(false);
        _particalList[4].SetActive(false);
        _particalList[5].SetActive(false);
        for (int i = 3; i < 6; i++)
        {
            Destroy(_particalList[i]);
        }

        _particalList[6].SetActive(true);
        _particalList[7].SetActive(true);
        _particalList[8].SetActive(true);
    }

    /// <summary>
    /// Picks this round's faces and spawns each face with its matching background from the same
    /// index k, so biaoqing and beijing must stay the same length and order. facesLeft is the upper
    /// bound for k and drops by one with every removal.
    /// </summary>
    public void RandomFG()
    {
        // Rounds after 3 spawn nothing, and neither does an empty face list.
        if (Count <= 3)
        {
            if (biaoqing.Count != 0)
            {
                // Range with int arguments excludes the upper bound, so this picks 1, 2 or 3
                // faces; the checks below may override it by round and faces left.
                i = UnityEngine.Random.Range(1, 4);
                // Cleared so PanduanTime can tell one-, two- and three-face rounds apart.
                mys2 = mys3 = null;
                // Round 2: with 9 faces left three spawn, with 8 two or three at even odds, and
                // with 7 the size is redrawn from 1 to 3.
                if (Count == 2)
                {
                    switch (biaoqing.Count)
                    {
                        case 9:
                            i = 3;
                            break;
                        case 8:
                            int hh1 = UnityEngine.Random.Range(1, 3);
                            if (hh1 == 2)
                            {
                                i = 2;
                            }
                            else
                            {
                                i = 3;
                            }
                            break;
                        case 7:
                            int hh2 = UnityEngine.Random.Range(1, 4);
                            if (hh2 == 1) i = 1;
                            if (hh2 == 2) i = 2;
                            if (hh2 == 3) i = 3;
                            break;
                    }
                }

                // Round 3: 6 left gives three, 5 gives two or three, 4 gives two, 3 gives one or
                // two, and 2 gives one, which the fewer-than-three check below then turns into
                // two.
                if (Count == 3)
                {
                    switch (biaoqing.Count)
                    {
                        case 6:
                            i = 3;
                            break;
                        case 5:
                            int hh1 = UnityEngine.Random.Range(1, 3);
                            if (hh1 == 2)
                            {
                                i = 2;
                            }
                            else
                            {
                                i = 3;
                            }
                            break;
                        case 4:
                            i = 2;
                            break;
                        case 3:
                            int hh2 = UnityEngine.Random.Range(1, 3);
                            if (hh2 == 2)
                            {
                                i = 2;
                            }
                            else
                            {
                                i = 1;
                            }
                            break;
                        case 2:
                            i = 1;
                            break;
                    }
                }

                if (Count == 4)
                {
                    switch (biaoqing.Count)
                    {
                        case 3:
                            i = 3;
                            break;
                        case 2:
                            i = 2;
                            break;
                        case 1:
                            i = 1;
                            break;
                    }
                }

                if (biaoqing.Count < 2)
                {
                    i = 1;
                }

                // With fewer than three faces left the round size becomes what remains: 2 gives
                // two and 1 gives one.
                if (biaoqing.Count < 3)
                {
                    if (biaoqing.Count == 2)
                    {
                        i = 2;
                    }
                    else
                    {
                        i = 1;
                    }
                }

                if (i == 1)
                {
                    // In this branch nothing is removed and facesLeft is unchanged, so the chosen face
                    // stays in the pool for later rounds.
                    int k = UnityEngine.Random.Range(0, facesLeft);
                    myGameObj = Instantiate(biaoqing[k]);
                    // Parenting under the box lets xuanzhuan find and destroy this object by its
                    // Clone name.
                    myGameObj.transform.parent = gameObject.transform;
                    myGameObj.transform.localScale = new Vector3(1, 1, 1);
                    myGameObj.transform.position = gameObject.transform.position;

                    mys1 = myGameObj;

                    GameObject bqbj = Instantiate(beijing[k]);
                    bqbj.transform.parent = gameObject.transform;
                    bqbj.transform.localScale = new Vector3(1, 1, 1);
                    bqbj.transform.position = gameObject.transform.position;
                }

                if (i == 2)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        // A fresh index is drawn after each removal, so the two faces come from
                        // different pairs.
                        int k = UnityEngine.Random.Range(0, facesLeft);
                        if (j == 0)
                        {
                            GameObject bqbj = Instantiate(beijing[k]);
                            bqbj.transform.parent = gameObject.transform;
                            bqbj.transform.localScale = new Vector3(1, 1, 1);
                            // The first face sits 2.3 units left of the box and 0.2 down; the
                            // second mirrors it to the right.
                            bqbj.transform.position = gameObject.transform.position + new Vector3(-2.3f, -0.2f, 0);

                            mygame = Instantiate(biaoqing[k]);
                            mygame.transform.parent = gameObject.transform;
                            mygame.transform.localScale = new Vector3(1, 1, 1);
                            mygame.transform.position = bqbj.transform.position;

                            mys1 = mygame;
                        }

                        if (j == 1)
                        {
                            GameObject bqbj = Instantiate(beijing[k]);
                            bqbj.transform.parent = gameObject.transform;
                            bqbj.transform.localScale = new Vector3(1, 1, 1);
                            bqbj.transform.position = gameObject.transform.position + new Vector3(2.3f, -0.2f, 0);
                            GameObject mygameobj = Instantiate(biaoqing[k]);
                            mygameobj.transform.parent = gameObject.transform;
                            mygameobj.transform.localScale = new Vector3(1, 1, 1);
                            mygameobj.transform.position = bqbj.transform.position;

                            mys2 = mygameobj;
                        }

                        // Removing at k from both lists keeps each face paired with its
                        // background. Example: starting from 7 faces, a three-face round leaves 4
                        // and facesLeft goes 7 to 4.
                        if (biaoqing.Count > 1)
                        {
                            biaoqing.RemoveAt(k);
                            beijing.RemoveAt(k);
                        }

                        // facesLeft tracks the list length so the next Range(0, facesLeft) stays in bounds
                        // after the removal above.
                        facesLeft = facesLeft - 1;
                    }
                }


                if (i == 3)
                {
                    for (int p = 0; p < 3; p++)
                    {
                        int k = UnityEngine.Random.Range(0, facesLeft);
                        mys = Instantiate(biaoqing[k]);
                        mys.transform.parent = gameObject.transform;
                        mys.transform.localScale = new Vector3(1, 1, 1);
                        GameObject bqbj = Instantiate(beijing[k]);
                        bqbj.transform.parent = gameObject.transform;
                        bqbj.transform.localScale = new Vector3(1, 1, 1);
                        // The first face sits 2 units above the box centre, the others 2.5 units
                        // left and right and 2 below.
                        if (p == 0)
                        {
                            mys.transform.position = gameObject.transform.position + new Vector3(0, 2f, 0);
                            bqbj.transform.position = gameObject.transform.position + new Vector3(0, 2f, 0);
                            mys1 = mys;
                        }

                        if (p == 1)
                        {
                            mys.transform.position = gameObject.transform.position + new Vector3(-2.5f, -2f, 0);
                            bqbj.transform.position = gameObject.transform.position + new Vector3(-2.5f, -2f, 0);
                            mys2 = mys;
                        }

                        if (p == 2)
                        {
                            mys.transform.position = gameObject.transform.position + new Vector3(2.5f, -2f, 0);
                            bqbj.transform.position = gameObject.transform.position + new Vector3(2.5f, -2f, 0);
                            mys3 = mys;
                        }

                        if (biaoqing.Count > 1)
                        {
                            biaoqing.RemoveAt(k);
                            beijing.RemoveAt(k);
                        }

                        facesLeft = facesLeft - 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tweens the current round's faces out of the box along named iTween paths and sets where the
    /// helper hand will point. The time gate lets it run once per round: it pushes WaitTime to
    /// about 1.1e14 s and only xuanzhuan reopens it. The first call, from Update through
    /// firstLaunch, also needs Time.time to reach 0.8.
    /// </summary>
    private void PanduanTime()
    {
        if (WaitTime <= Time.time)
        {
            WaitTime = 111111f * 1000000000;
            if (!(mys1 == null))
            {
                // One face uses BoxPath1, two use BoxPath1 and BoxPath4, three use BoxPath1 to
                // BoxPath3; the hand target is x 0, -2.5 and 0 respectively, at y -7.
                if (mys2 == null && mys3 == null)
                {
                    StartTweenAction(mys1, iTweenPath.GetPath("BoxPath1"), 1.5f, 13);
                    _hand_helper_to_position = mys1.transform.localPosition;
                    _hand_helper_to_position = new Vector3(0f, -7f, 0f);
                }

                if (!(mys2 == null) && mys3 == null)
                {
                    StartTweenAction(mys2, iTweenPath.GetPath("BoxPath4"), 1.5f, 13);
                    StartTweenAction(mys1, iTweenPath.GetPath("BoxPath1"), 1.5f, 13);
                    _hand_helper_to_position = new Vector3(-2.5f, -7f, 0f);
                }

                if (!(mys2 == null) && !(mys3 == null))
                {
                    StartTweenAction(mys2, iTweenPath.GetPath("BoxPath2"), 1.5f, 13);
                    StartTweenAction(mys3, iTweenPath.GetPath("BoxPath3"), 1.5f, 13);
                    StartTweenAction(mys1, iTweenPath.GetPath("BoxPath1"), 1.5f, 13);
                    _hand_helper_to_position = new Vector3(0f, -7f, 0f);
                }
            }

            // DoMoveHand sets isFirstMoveHand, so after the hand's first appearance no later round
            // schedules it.
            if (!isFirstMoveHand)
            {
                Invoke("DoMoveHand", 2f);
            }
        }
    }


    void OnDestroy()
    {
        // Static state outlives this object, so the shared iTweenPath.paths registry and Count are
        // reset for the next load of the level.
        StopCoroutine("DoStartFireWork");

        iTweenPath.paths.Clear();
        box = false;
        Count = 0;
    }

    //起火线的运动曲线  运动速度
    public void StartFireLineAction(GameObject _gameObject, Vector3[] path, float time, float speed)
    {
        // First fuse leg, spring-eased along the given path; FireLineAnima1ToEnd is scheduled 0.8
        // s later whether or not this tween has finished.
        Hashtable _hashtable = new Hashtable();
        _hashtable.Add("path", path);
        _hashtable.Add("time", time);
        _hashtable.Add("speed", speed);
        _hashtable.Add("easetype", iTween.EaseType.spring);
        _hashtable.Add("delay", 0);
        Invoke("FireLineAnima1ToEnd", 0.8f);
        iTween.MoveTo(_gameObject, _hashtable);
    }

    //起火线第二段运动曲线

    public void StartFireLine1Action(GameObject _gameObject, Vector3[] path, float time, float speed)
    {
        // Second fuse leg with linear easing; AnimationEnd 1.7 s later hides the flame and fuse
        // and sets box, which starts the closing shrink in Update.
        Hashtable _hashtable = new Hashtable();
        _hashtable.Add("path", path);
        _hashtable.Add("time", time);
        _hashtable.Add("speed", speed);
        _hashtable.Add("easetype", iTween.EaseType.linear);
        _hashtable.Add("delay", 0);
        Invoke("AnimationEnd", 1.7f);
        iTween.MoveTo(_gameObject, _hashtable);
    }

    public void AnimationEnd()
    {
        fireGameObject.SetActive(false);
        Safety_Fuse_Line.SetActive(false);
        box = true;
    }

    public void FireLineAnima1ToEnd()
    {
        // Carries the flame onto line_path2 with time 2 and speed 8.2.
        StartFireLine1Action(fireGameObject, iTweenPath.GetPath("line_path2"), 2, 8.2f);
    }

    public void ChangeFisrstLauch()
    {
        // Setting firstLaunch to 1 makes the next Update run the first face tween.
        AudioMgr.Instance().Play("s209_boxin", AudioMgr.SOUND_TYPE.OtherSound, false);
        firstLaunch = 1;
    }

    public void DoFireLineStartMove()
    {
        // Starts the fuse chain: the burn animation 0.4 s from now, the flame's first leg now,
        // line_path2 at 0.8 s and AnimationEnd 1.7 s after that.
        Invoke("StartFireLineAnimation", 0.4f);
        StartFireLineAction(fireGameObject, iTweenPath.GetPath("line_path"), 0, 3.3f);
    }

    //箱子运动曲线  运动速度

    public void StartTweenAction(GameObject _gameObject, Vector3[] path, float time, float speed)
    {
        // Sets the face's toSad animator flag, so every face prefab needs an Animator, then moves
        // it along the path with a bounce ease; on completion DoStartActionEnd runs on this box
        // object with the box's tag.
        Hashtable _hashtable = new Hashtable();
        _hashtable.Add("path", path);
        _hashtable.Add("time", time);
        _hashtable.Add("speed", speed);
        _hashtable.Add("easetype", iTween.EaseType.easeOutBounce);
        _hashtable.Add("delay", 0);
        _hashtable.Add("oncomplete", "DoStartActionEnd"); //回调方法函数名
        _hashtable.Add("oncompleteparams", gameObject.tag); //回调方法参数
        _hashtable.Add("oncompletetarget", gameObject); //回调方法函数所在的GameObject

        Animator _animator = _gameObject.GetComponent<Animator>();
        _animator.SetBool("toSad", true);
        iTween.MoveTo(_gameObject, _hashtable);
    }


    private void DoStartActionEnd(string _object)
    {
    }

    void DoMoveHand()
    {
        // Shows the helper hand and tweens it to the point PanduanTime chose.
        _s209_hand_helper.SetActive(true);
        _s209_hand_helper.GetComponent<TweenPosition>().enabled = true;
        _s209_hand_helper.GetComponent<TweenPosition>().to = _hand_helper_to_position;
        isFirstMoveHand = true;
    }

    public void StartTweenRestoreAction()
    {
    }

    /// <summary>
    /// Builds a rotation of angle degrees about the axis (angleX, angleY, angleZ): the axis is
    /// normalised and the result is (cos(a/2), sin(a/2) times the axis). For axis (0, 0, 2) at 90
    /// degrees the length is 2, the unit axis (0, 0, 1), and w = z ≈ 0.7071. A null object returns
    /// identity; a zero axis returns all four components zero. With IsAnimation the object also
    /// tweens to the result over duration.
    /// </summary>
    public static Quaternion ChangeRotation(GameObject parnetQuate, float angleX, float angleY, float angleZ,
        float angle, bool IsAnimation, float duration)
    {
        Quaternion quate = Quaternion.identity;
        if (parnetQuate == null)
        {
            return quate;
        }

        angle = angle * Mathf.Deg2Rad; // 角度转弧度
        quate.w = quate.x = quate.y = quate.z = 0;
        // 求解模
        float module = angleX * angleX + angleY * angleY + angleZ * angleZ;
        if (module <= 0)
        {
            if (IsAnimation)
            {
                TweenRotation.Begin(parnetQuate, duration, quate);
            }

            return quate;
        }

        // module holds the squared length until here; its inverse square root scales the axis to
        // unit length.
        module = 1 / Mathf.Sqrt(module);
        angleX *= module;
        angleY *= module;
        angleZ *= module;

        float weidou = Mathf.Cos(0.5f * angle);
        float xuandan = Mathf.Sin(0.5f * angle);

        quate.w = weidou;
        quate.x = xuandan * angleX;
        quate.y = xuandan * angleY;
        quate.z = xuandan * angleZ;
        {
            if (IsAnimation)
            {
                TweenRotation.Begin(parnetQuate, duration, quate);
            }
        }
        return quate;
    }

    void CreatGameOverPlayer()
    {
        // Loads the end-of-game character prefab by the name MainGameMgr gives, spawns it at the
        // origin with unit scale and no rotation, and plays its first animation; the prefab needs
        // a GameOverPlayerController.
        GameObject playerPrefab = Resources.Load(MainGameMgr.Instance().GetGameOverPlayerResourecName()) as GameObject; //player name
        GameObject gameOverPlayerObj = Instantiate(playerPrefab);
        GameOverPlayerController gameOverPlayerController = gameOverPlayerObj.GetComponent<GameOverPlayerController>();

        gameOverPlayerObj.transform.localPosition = Vector3.zero;
        gameOverPlayerObj.transform.localScale = Vector3.one;
        gameOverPlayerObj.transform.localRotation = Quaternion.identity;

        gameOverPlayerController.Play1Ani();
    }
}
