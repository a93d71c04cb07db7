/*
 * One film tile, either unlocked with a video name or shown locked with its mask and lock image.
 * It controls its own click collider and visibility.
 */
using UnityEngine;

public class CinemaItem : MonoBehaviour
{
    public TweenScale ts;
    public UISprite icon;
    public UISprite mask;
    public UISprite lockImage;
    public UISprite newIcon;


    private bool haveVideo = false;

    private string str_VideoName = string.Empty;

    
    public void Init(string aVideoName)
    {
        // A null or empty name shows the locked look and leaves the stored name as it was.
        if (string.IsNullOrEmpty(aVideoName))
        {
            haveVideo = false;
            mask.gameObject.SetActive(true);
            lockImage.gameObject.SetActive(true);
            newIcon.gameObject.SetActive(false);
        }
        else
        {
            str_VideoName = aVideoName;
            haveVideo = true;

            mask.gameObject.SetActive(false);
            lockImage.gameObject.SetActive(false);
            newIcon.gameObject.SetActive(false);
        }
    }

    public string VideoName()
    {
        return str_VideoName;
    }

    public void PlayTsAni()
    {
        // The click goes off before the shrink tween, so the tile cannot be clicked mid-animation.
        EnableClick(false);
        ts.AddOnFinished(TSAniOver);
        ts.Play();
    }

    void TSAniOver()
    {
        
    }
    

    public void EnableClick(bool isTrue)
    {
        GetComponent<Collider>().enabled = isTrue;
    }


    public void SetHidden(bool isHidden)
    {
        // Showing a tile also leaves its click off, so EnableClick(true) must follow.
        EnableClick(false);
        this.gameObject.SetActive(!isHidden);
    }

    public bool IsHave()
    {
        return haveVideo;
    }

    public void SetNew(bool isNew)
    {
        newIcon.gameObject.SetActive(isNew);
    }

}
