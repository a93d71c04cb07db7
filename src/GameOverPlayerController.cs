/*
 * Shows one of three game-over items and hides the other two, then after a delay plays a cheer
 * voice chosen by the current player character. Play3Ani also sets the two sprites in spriteS by
 * name and resizes them before showing the third item. It tints the second sprite with the current
 * bottle colour, or with white when that colour is Mutli. itemS must hold three objects and
 * spriteS two.
 */
using UnityEngine;
using System.Collections;

public class GameOverPlayerController : MonoBehaviour {

    public GameObject[] itemS = new GameObject[3];

    public UISprite[] spriteS = new UISprite[2];//0：棒子。1：糖色

    public void Play1Ani()
    {
        itemS[0].SetActive(true);
        itemS[1].SetActive(false);
        itemS[2].SetActive(false);
        StartCoroutine(PlaySound());
    }
    public void Play2Ani()
    {
        itemS[1].SetActive(true);
        itemS[0].SetActive(false);
        itemS[2].SetActive(false);
        StartCoroutine(PlaySound());
    }

    public void Play3Ani(string spriteName,string spriteName2)
    {
        spriteS[0].spriteName = spriteName;
        spriteS[0].MakePixelPerfect();

        spriteS[1].spriteName = spriteName2;
        spriteS[1].MakePixelPerfect();
        // Mutli gets white, which leaves the sprite's own colours untinted; any other bottle
        // colour is turned into a Color by FairyFlossMgr.
        if (FairyFlossMgr.Instance().currentColor != BottleColor.Mutli)
        {
            spriteS[1].color = FairyFlossMgr.Instance().GetBottleColorValue(FairyFlossMgr.Instance().currentColor);
        }
        else
        {
            spriteS[1].color = Color.white;
        }
        itemS[2].SetActive(true);
        itemS[1].SetActive(false);
        itemS[0].SetActive(false);
        StartCoroutine(PlaySound());
    }

    private IEnumerator PlaySound()
    {
        // Each Play call starts its own coroutine, so calling two of them quickly queues two
        // cheers, each 1.5 seconds of scaled time after its call.
        yield return new WaitForSeconds(1.5f);
        string audioName= string.Empty;
        // If playerType matches none of the four cases, audioName stays empty and Play is still
        // called with it.
        switch (MainGameMgr.Instance().playerType)
        {
            case PlayerType.Donut:
                audioName = "pub_speak_donut_cheer";
                break;
            case PlayerType.Cat:
                audioName = "pub_speak_cat_cheer";
                break;
            case PlayerType.Mouse:
                audioName = "pub_speak_mouse_cheer";
                break;
            case PlayerType.Rabbit:
                audioName = "pub_speak_rabbit_cheer"; 
                break;
        }
        AudioMgr.Instance().Play(audioName, AudioMgr.SOUND_TYPE.ManSound, false);
    } 
}
