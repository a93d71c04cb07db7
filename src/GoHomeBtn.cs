/*
 * On an NGUI click, waits half a second, plays the button sound and asks LoadingMgr to return to
 * the floor; SetHidden activates or deactivates the whole button.
 */
using UnityEngine;
using System.Collections;

public class GoHomeBtn : MonoBehaviour {

	void OnClick () 
    {
        StartCoroutine(LoadingWaitTime());
	}

    private IEnumerator LoadingWaitTime()
    {
        yield return new WaitForSeconds(0.5f);
        AudioMgr.Instance().Play("pub_botton", AudioMgr.SOUND_TYPE.OtherSound, false);
        LoadingMgr.Instance().PlayReturnFloor();
    }

    /// <summary>
    /// 设置是否可见
    /// </summary>
    /// <param name="isHidden"></param>
    public void SetHidden(bool isHidden)
    {
        gameObject.SetActive(!(isHidden));
    }
}
