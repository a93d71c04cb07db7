/*
 * Drives one chosen bottle through its pouring sequence, with each step starting the next.
 * SetBottleColor tints the sand and enables one particle effect. PlayOpenCapAni removes the cap
 * and arms Update, which waits for a strong sideways tilt before starting the rotation tween. When
 * the rotation finishes, PlayParticle pours for five seconds, then EffectOver fades the bottle and
 * destroys its object. The manager is told when tilt detection and the powder start and stop.
 */
using UnityEngine;
using System.Collections;

public class BottleUse : MonoBehaviour
{
    public BottleColor type;
    public UISprite cap;
    public UISprite line;
    public UISprite sand;

    public TweenRotation tr;
    public TweenPosition tp;
    public TweenScale ts;
    public TweenAlpha ta;

    public ParticleSystem effectSingle;
    public ParticleSystem effectMulti;


    public bool startEffect = false;

    void Update()
    {
        if (startEffect)
        {
            // A reading below -0.8 g on the device x axis means a sharp tilt. startEffect is
            // cleared first so the pour triggers once.
            if (Input.acceleration.x < -0.8f)
            {
                startEffect = false;
                FairyFlossMgr.Instance().OnAcceleration(false);
                PlayRotationAni();
            }
        }
    }


    public void SetBottleColor(BottleColor aType)
    {
        type = aType;
        // This registers the pour to run when the rotation tween ends.
        tr.AddOnFinished(PlayParticle);
        if (type != BottleColor.Mutli)
        {
            sand.spriteName = "s204_bottlein_1";
            sand.color = FairyFlossMgr.Instance().GetBottleColorValue(type);
            effectSingle.gameObject.SetActive(true);
            effectSingle.startColor = FairyFlossMgr.Instance().GetBottleColorValue(type);
        }
        else
        {
            sand.spriteName = "s204bottlein_3";
            sand.color = Color.white;
            effectMulti.gameObject.SetActive(true);
        }
    }

    public void PlayParticle()
    {
        AudioMgr.Instance().Play("s204_daotang", AudioMgr.SOUND_TYPE.OtherSound, false);
        // The effect activated by SetBottleColor is the active one, so its active state picks
        // which effect to play and later stop.
        if (effectSingle.gameObject.activeSelf)
        {
            effectSingle.Play();
        }
        else
        {
            effectMulti.Play();
        }
        FairyFlossMgr.Instance().OnPowder(true);
        StartCoroutine(EffectOver());
    }

    IEnumerator EffectOver()
    {
        yield return new WaitForSeconds(5.0f);
        if (effectSingle.gameObject.activeSelf)
        {
            effectSingle.Stop();
        }
        else
        {
            effectMulti.Stop();
        }
        FairyFlossMgr.Instance().OnPowder(false);
        PlayDestoryAni();
    }

    public void PlayMoveAni()
    {
        tp.from = transform.localPosition;
        // The target is fixed in local units, while the start is the bottle's current position.
        tp.to = new Vector3(450, 300, 0);
        tp.Play();
    }

    public void PlayScaleAni()
    {
        ts.Play();
    }


    public void PlayOpenCapAni()
    {
        TweenPosition.Begin(cap.gameObject, 1.0f, new Vector3(0, 250, 0));
        TweenAlpha.Begin(cap.gameObject, 1.0f, 0.0f);
        AudioMgr.Instance().Play("s204_pinggai", AudioMgr.SOUND_TYPE.OtherSound, false);
        startEffect = true;
        FairyFlossMgr.Instance().OnAcceleration(true);

    }
    public void PlayRotationAni()
    {
        cap.gameObject.SetActive(false);
        tr.Play();
    }
    public void PlayDestoryAni()
    {
        ta.Play();
        ta.AddOnFinished(DestoryAll);
    }

    public void DestoryAll()
    {
        DestroyImmediate(this.gameObject);
    }

    
}
