/*
 * Runs a cinema screen. A grid of six film items slides in, and a click flies the chosen item into
 * the projector and plays the projector animation. After three seconds it asks the native Android
 * side to play a URL fetched from a cloud query, with item i paired to the i-th URL in query
 * order. Clicks stay off until the grid tween's callback GridTPAniOver turns them on.
 * ResetDefault, reached from the back key or VideoOver, replays the grid and puts the projector,
 * mask, home button and music back.
 */
using AVOSCloud;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class Cinema : MonoBehaviour
{
    [DllImport("AVOSCloud.Unity", EntryPoint = "PrintHello")]
    private static extern string PrintHello();

    public GoHomeBtn goHomeBtn;
    public GameObject go_CameraMachine;
    public UIGrid grid;
    public GameObject go_videos;
    public TweenAlpha ta_Mask;
    public UISprite screenImage;
    private int cinemaItemMax = 6;
    private List<CinemaItem> list_CinemaItem = new List<CinemaItem>();
    private string str_MovieName = string.Empty;
    private string str_EventID = string.Empty;
    /// <summary>
    /// getMoiveUrl fills this asynchronously with one URL per server row, and it stays empty until
    /// the query returns.
    /// </summary>
    private List<string> _videoList = new List<string>();

    void Awake()
    {
        AudioMgr.Instance().Play("shoppingmall_bg_game", AudioMgr.SOUND_TYPE.BackgroundMusic, true);

        InitCinemaItemS();

        PlayGridTPAni();

		getMoiveUrl();
    }

    void PlayGridTPAni()
    {
        for (int i = 0; i < list_CinemaItem.Count; i++)
        {
            // SetHidden also turns the item's click off, so items stay unclickable until
            // GridTPAniOver.
            list_CinemaItem[i].SetHidden(false);
            if (i == 1 || i == 2)
            {
                // Only items 1 and 2 can show the new badge.
                list_CinemaItem[i].SetNew(CinemaMgr.Instance().cniemaNewS[i]);
            }
            list_CinemaItem[i].transform.localScale = Vector3.one;
        }
        TweenPosition tp = grid.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.Play();
        StartCoroutine(PlaySound("s208_filmin", 1.0f));
    }

    IEnumerator PlaySound(string audioName, float time)
    {
        yield return new WaitForSeconds(time);
        AudioMgr.Instance().Play(audioName, AudioMgr.SOUND_TYPE.OtherSound, false);
    }


    void InitCinemaItemS()
    {
        for (int i = 0; i < cinemaItemMax; i++)
        {
            // This looks up children named cinemaItem0 to cinemaItem5, and each gets video1 to
            // video6, so index 0 maps to video1.
            CinemaItem cinemaItem = grid.transform.FindChild("cinemaItem" + i).GetComponent<CinemaItem>();
            if (cinemaItem != null)
            {
                if (i < 6)
                {
                    cinemaItem.Init("video" + (i + 1));
                    if (i == 1 || i == 2)
                    {
                        cinemaItem.SetNew(CinemaMgr.Instance().cniemaNewS[i]);
                    }
                    if (CinemaMgr.Instance().cniemaNewS[i])
                    {
                        // A 1 is written under cniemaNew plus the index for every item still
                        // marked new.
                        PlayerPrefs.SetInt("cniemaNew" + i, 1);
                    }
                }
                
                UIEventListener.Get(cinemaItem.gameObject).onClick = OnCinemaItemClicked;
                list_CinemaItem.Add(cinemaItem);
            }
        }
    }


    /// <summary>
    /// cinema item TP tween callback
    /// </summary>
    public void GridTPAniOver()
    {
        for (int i = 0; i < list_CinemaItem.Count; i++)
        {
            list_CinemaItem[i].EnableClick(true);
        }

        go_videos.GetComponent<Collider>().enabled = true;
    }




    void Update()
    {
        // The back key resets the screen only on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ResetDefault("1");
            }
        }
    }

    void ResetLevel(string l)
    {
        Application.LoadLevel(7);
    }

    void OnCinemaItemClicked(GameObject go)
    {
        Debug.Log("movie player ...........");
        CinemaItem tempItem= go.GetComponent<CinemaItem>();
        if (tempItem.IsHave())
        {
            str_MovieName = tempItem.VideoName();

            AudioMgr.Instance().Play("s208_film1", AudioMgr.SOUND_TYPE.OtherSound, false);

            // This blocks further clicks on the video area while this film starts.
            go_videos.GetComponent<Collider>().enabled = false;

            // A copy flies to the projector and shrinks to nothing over one second, while the real
            // item is hidden in place.
            GameObject go_tempMove = Instantiate(tempItem.gameObject, tempItem.transform.position, Quaternion.identity) as GameObject;
            tempItem.SetHidden(true);

            TweenPosition.Begin(go_tempMove, 1.0f, go_CameraMachine.transform.position, true);
            TweenScale.Begin(go_tempMove, 1.0f, Vector3.zero);

            StartCoroutine(StartVideoPlay());

            for (int i = 0; i < list_CinemaItem.Count; i++)
            {
                if (list_CinemaItem[i].Equals(tempItem))
                {
                    // The index is copied into a local so the delayed callback uses this item's
                    // index rather than the shared loop variable.
                    int index = i;
                    Debug.Log("the current i is: -----" + i);
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        Debug.Log("the _videoList count is: -----" + _videoList.Count);
                        // If the URL query has not returned enough rows within the three seconds,
                        // nothing is played.
                        if (index < _videoList.Count)
                        {
                            string tempUrl = _videoList[index];
                            playMoive(tempUrl);
                        }
                    },3.0f));
                    
                    
                    
                    // Items are numbered from 1 in the event ID, so index 2 gives movie3.
                    str_EventID = "movie" + (i + 1);
                    Umeng.Analytics.Event(str_EventID);
                    if (CinemaMgr.Instance().cniemaNewS[i])
                    {
                        tempItem.SetNew(false);
                        PlayerPrefs.SetInt("cniemaNew" + i, 1);
                        CinemaMgr.Instance().cniemaNewS[i] = false;
                    }
                }
                else
                {
                    // Every other item plays its scale tween, which also disables its click.
                    list_CinemaItem[i].PlayTsAni();
                }
            }
        }
        else
        {
            // Locked items only play a different sound.
            AudioMgr.Instance().Play("s208_film2", AudioMgr.SOUND_TYPE.OtherSound, false);
        }
    }
    
    void getMoiveUrl()
	{
		AVClient.Initialize ("YOUR_APP_ID", "YOUR_APP_KEY");
		AVQuery<AVObject> query = new AVQuery<AVObject>("VideoList");
		// Each returned object's iUrl field is appended in result order.
		query.FindAsync().ContinueWith(t =>
		                               {
			IEnumerable<AVObject> videos = t.Result;
			for(var iter = videos.GetEnumerator(); iter.MoveNext();)
			{   
                Debug.Log(iter.Current.Get<string>("iUrl"));
                _videoList.Add(iter.Current.Get<string>("iUrl"));
                Debug.Log("-------------videoList.size:" + _videoList.Count);
			}
		});
	}
	
	void playMoive(string _url)
	{
	    AndroidJavaClass jc = new AndroidJavaClass("com.ixmero.shoppingmall.UnityPlayerNativeActivity");
	    // The URL goes to the native static method playMoive, but only once at least one URL has
	    // arrived.
	    if(_videoList.Count>0)
	    {
            Debug.Log("current moive url is" + _url);
			jc.CallStatic("playMoive",_url);  
		}
	}


	IEnumerator StartVideoPlay()
	{
		yield return new WaitForSeconds(1.0f);

		// This runs one second in, when the flying copy's tween has finished.
		AudioMgr.Instance().Stop(AudioMgr.SOUND_TYPE.BackgroundMusic);

		Transform trans_Parent = go_CameraMachine.transform.parent;
		TweenRotation tr1 = trans_Parent.FindChild("Sprite").GetComponent<TweenRotation>();
		TweenRotation tr2 = trans_Parent.FindChild("Sprite2").GetComponent<TweenRotation>();
		GameObject light= trans_Parent.FindChild("light").gameObject;
		tr1.Play();
		tr2.Play();
		light.SetActive(true);

		ta_Mask.Play();
		goHomeBtn.SetHidden(true);


		TweenPosition.Begin(screenImage.gameObject, 1.0f, Vector3.zero, true);
		// The screen grows to three times its size over three seconds. Depth 8 lifts it above the
		// rest until ScreenImageTSAniOver puts it back at depth 1 and its rest position.
		TweenScale.Begin(screenImage.gameObject, 3.0f, new Vector3(3, 3, 1)).AddOnFinished(ScreenImageTSAniOver);
        screenImage.depth = 8;
	}

    void ScreenImageTSAniOver()
    {
        screenImage.transform.localScale = Vector3.one;
        screenImage.transform.localPosition = new Vector3(0, 230, 0);
        screenImage.depth = 1;
        for (int i = 0; i < list_CinemaItem.Count; i++)
        {
            // Items stay unclickable during playback until ResetDefault slides the grid back in.
            list_CinemaItem[i].EnableClick(false);
        }
    
    }


    void VideoOver()
    {
        // This closes the analytics level and page for the film just played, then resets the
        // screen.
        Umeng.GA.FinishLevel(str_EventID);
        Umeng.Analytics.PageEnd(str_EventID);
        ResetDefault("1");
    }

    void ResetDefault(string l)
    {
        PlayGridTPAni();
        ta_Mask.ResetToBeginning();
        goHomeBtn.SetHidden(false);

        Transform trans_Parent = go_CameraMachine.transform.parent;
        TweenRotation tr1 = trans_Parent.FindChild("Sprite").GetComponent<TweenRotation>();
        TweenRotation tr2 = trans_Parent.FindChild("Sprite2").GetComponent<TweenRotation>();
        GameObject light = trans_Parent.FindChild("light").gameObject;
        // Disabling these tweens halts the reel spin started in StartVideoPlay.
        tr1.enabled = false;
        tr2.enabled = false;
        light.SetActive(false);
        AudioMgr.Instance().Play("shoppingmall_bg_game", AudioMgr.SOUND_TYPE.BackgroundMusic, true);
    }

}
