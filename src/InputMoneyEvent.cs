/*
 * Animates one inserted money piece. When moneyValue is not 1, it drops to 150 below the target,
 * rotates 90 degrees about z, then rises 200 units with one sound. When moneyValue is 1, it moves
 * to 150 right of the target, then slides 200 left with another sound. go_Half is shown during the
 * final move. At the end the stored callback runs, go_Half is hidden and this object is destroyed.
 * Init and AddOnFinished must be called before the final move starts.
 */
using UnityEngine;


public class InputMoneyEvent : MonoBehaviour {

    public int moneyValue;//收取金额的值
    EventDelegate.Callback del;
    GameObject go_Half;

    /// <summary>
    /// 移动到目标位置
    /// </summary>
    /// <param name="aPos"></param>
    public void MoveToTarget(Vector3 aPos)
    {
        if (moneyValue != 1)
        {
            // Example: target (0, 0) becomes (0, -150) for other values and (150, 0) for value 1.
            aPos.y -= 150;
        }
        else
        {
            aPos.x += 150;
        }
        TweenPosition tp=TweenPosition.Begin(gameObject, 1, aPos);
        if (moneyValue != 1)
        {
            tp.AddOnFinished(MoveToTargetFinished);
        }
        else
        {
            tp.AddOnFinished(RotationFinished);
        }
    }

    public void Init(GameObject go)
    {
        this.go_Half=go;
    }

    /// <summary>
    /// 移动到目标位置后
    /// 执行转到坡地动作(投币专用)
    /// </summary>
    void MoveToTargetFinished()
    {
       TweenRotation tr= gameObject.AddComponent<TweenRotation>();
        tr.duration = 0.5f;
        tr.to = new Vector3(0, 0, 90);
        tr.delay = 0.5f;
        // Rotation is added as a new component, so its finish hands over to the same final step
        // that value 1 reaches directly.
        tr.AddOnFinished(RotationFinished);
        tr.enabled = true;
    }
    //执行下落动作
    void RotationFinished()
    {
        go_Half.SetActive(true);
        Vector3 targetPos = transform.localPosition;
        if (moneyValue != 1)
        {
            targetPos.y += 200;
            AudioMgr.Instance().Play("h9_touzhibi", AudioMgr.SOUND_TYPE.OtherSound, false);
        }
        else
        {
            targetPos.x -= 200;
            AudioMgr.Instance().Play("h9_touyingbi", AudioMgr.SOUND_TYPE.OtherSound, false);
        }
        TweenPosition tp = TweenPosition.Begin(gameObject, 0.3f, targetPos);
        tp.delay = 0;
        // del is added before AniCompelete, so the caller's callback runs before this object is
        // destroyed.
        tp.AddOnFinished(del);
        tp.AddOnFinished(AniCompelete);
    }

    void AniCompelete()
    {
        go_Half.SetActive(false);
        DestroyImmediate(gameObject);
    }


    public void AddOnFinished(EventDelegate.Callback aDel)
    {
        del = aDel;
    }
}
