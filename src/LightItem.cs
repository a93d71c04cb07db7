/*
 * Makes a draggable decoration that reports drag start and end to FairyFlossMgr. While held, its
 * local position is clamped to a fixed box; otherwise it glides toward a target chosen by
 * SetState. Init must run first, because it caches the transform and both target points.
 */
using UnityEngine;

public class LightItem : UIDragObject {

    private int type;
    public UISprite templet;
    private Transform trans;
    private bool isChosen;
    private bool isNormal = false;

    private Vector3 fristPos = Vector3.zero;
    private Vector3 defaultPos = Vector3.zero;

    private Vector3 targetPos = Vector3.zero;
    private float defaultPosY = -450f;

    private Vector3 tmpPos = Vector3.zero;

    public void Init(int aType)
    {
        type = aType;
        trans = transform;
        // fristPos is the starting world point. defaultPos keeps the same x and z with local y at
        // -450, converted to world space, because Update moves in world units.
        fristPos = trans.parent.TransformPoint(trans.localPosition);
        defaultPos = trans.localPosition;
        defaultPos.y = defaultPosY;
        defaultPos = trans.parent.TransformPoint(defaultPos);

        // The clamp to 1..10 affects only the sprite name; the stored type keeps the raw value.
        // Padding keeps the number at four digits: 7 gives 0007, and 10 gives 0010.
        if (aType < 1)
        {
            aType = 1;
        }
        if (aType > 10)
        {
            aType = 10;
        }
        if (aType == 10)
        {
            templet.spriteName = "s204_zhuangshi_00" + aType;
        }
        else
        {
            templet.spriteName = "s204_zhuangshi_000" + aType;
        }

        templet.MakePixelPerfect();

        SetState(false);
    }

    void Update()
    {
        if (isChosen)
        {
            // While held, x is clamped to -1024..1024 and y to -1768..-232 in local space.
            tmpPos = trans.localPosition;

            if (trans.localPosition.x < -1024f)
            {
                tmpPos.x = -1024f;
            }

            if (trans.localPosition.y < -1768f)
            {
                tmpPos.y = -1768f;
            }

            if (trans.localPosition.x > 1024f)
            {
                tmpPos.x = 1024f;
            }

            if (trans.localPosition.y > -232f)
            {
                tmpPos.y = -232f;
            }

            trans.localPosition = tmpPos;

        }
        else
        {
            // When not held, the item moves toward targetPos at 2 world units per second; the null
            // check covers frames before Init.
            if (trans != null)
                trans.position = Vector3.MoveTowards(trans.position, targetPos, 2f * Time.deltaTime);
        }
    }

    private void OnDragStart()
    {
        isChosen = true;
        FairyFlossMgr.Instance().ChooseLight(true);
    }

    private void OnDragEnd()
    {
        isChosen = false;
        FairyFlossMgr.Instance().ChooseLight(false);
    }

    public bool IsChosen()
    {
        return isChosen;
    }

    public void SetHidden(bool isHidden)
    {
        gameObject.SetActive(!isHidden);
    }

    public void DisableCollider(bool isDisable)
    {
        GetComponent<Collider>().enabled = !isDisable;
    }

    public void SetState(bool aBool)
    {
        if (aBool)
        {
            targetPos = defaultPos;
        }
        else
        {
            targetPos = fristPos;
        }
    }

    public int GetSnowType()
    {
        return type;
    }
}
