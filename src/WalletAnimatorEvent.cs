/*
 * Drives the wallet UI. OpenBag toggles the purse sprite between two names and plays the wallet
 * sound only on the switch to h9_purse2. Play runs the walletAni clip forward from the start, or
 * backward from its end to close.
 */
using UnityEngine;


public class WalletAnimatorEvent : MonoBehaviour
{

    public UISprite bagIcon;
    public UISprite lightIcon;

    public Animation ani;

    //钱类，1 5 10 板凳里有3个钱
    public CashItem[] cashItemS = new CashItem[3];



    public void OpenBag()
    {
        if (bagIcon.spriteName.Equals("h9_purse1"))
        {
            AudioMgr.Instance().Play("h9_qianbao", AudioMgr.SOUND_TYPE.OtherSound, false);
            bagIcon.spriteName = "h9_purse2";
        }
        else
        {
            bagIcon.spriteName = "h9_purse1";
        }

    }

    public void CloseBag()
    {
        bagIcon.spriteName = "h9_purse1";
    }

    /// <summary>
    /// 是否播放
    /// </summary>
    /// <param name="isPlay"></param>
    public void Play(bool isPlay)
    {
        //播放
        if (isPlay)
        {
            // A forward play already in progress is left alone; a stopped or reversing clip
            // restarts from time 0.
            if (ani.isPlaying && ani["walletAni"].speed > 0)
            {
                return;
            }

            ani["walletAni"].time = 0;
            ani["walletAni"].speed = 1;
            ani.Play();
        }
        else
        {
            // Reversing starts at the clip's end with speed -1, so the clip plays back to time 0.
            ani["walletAni"].time = ani["walletAni"].clip.length;
            ani["walletAni"].speed = -1;
            ani.Play();
        }

    }




    public void AniOver()
    {

    }
}
