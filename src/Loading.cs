/*
 * Chooses what the loading scene shows. If the orientation is unchanged, only the loading panel is
 * shown. Otherwise the turnover voice plays and one orientation prompt is shown according to
 * LoadingMgr.landScape. Either way LoadingOver is called after 3.8 seconds. The Show and Hidden
 * methods only toggle the first UISprite inside each prompt.
 */
using UnityEngine;
using System.Collections;


public class Loading : MonoBehaviour {

    public GameObject go_Loading;//加载界面
    public GameObject go_Portrait;//竖屏
    public GameObject go_LandscapeRight;//右横屏

	void Awake () {
        if (LoadingMgr.Instance().oldlandSpace == LoadingMgr.Instance().landScape)
        {
            go_Portrait.SetActive(false);
            go_LandscapeRight.SetActive(false);
            go_Loading.SetActive(true);
        }
        else
        {
            go_Loading.SetActive(false);
            AudioMgr.Instance().Play("pub_speak_donut_turnover", AudioMgr.SOUND_TYPE.ManSound, false);
            // landScape true activates go_Portrait and false activates go_LandscapeRight, so
            // exactly one prompt is visible.
            go_Portrait.SetActive(LoadingMgr.Instance().landScape);
            go_LandscapeRight.SetActive(!LoadingMgr.Instance().landScape);
        }
        StartCoroutine(LoadingNextLevel());

	}

    private IEnumerator LoadingNextLevel()
    {
        // Fixed wait in scaled time; it does not depend on any loading progress.
        yield return new WaitForSeconds(3.8f);
        LoadingMgr.Instance().LoadingOver();
    }

    //控件显示、隐藏
    public void ShowPortrait()
    {
        go_Portrait.GetComponentInChildren<UISprite>().enabled = true;
    }
    public void HiddenPortrait()
    {
        go_Portrait.GetComponentInChildren<UISprite>().enabled = false;
    }
    public void ShowRight()
    {
        go_LandscapeRight.GetComponentInChildren<UISprite>().enabled = true;
    }

    public void HiddenRight()
    {
        go_LandscapeRight.GetComponentInChildren<UISprite>().enabled = false;
    }
}
