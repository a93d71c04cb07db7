/*
 * A single hint hand with two modes. In Move mode it tweens to a world target while fading to
 * transparent, then destroys itself. In Scale mode it pulses its scale until Stop destroys it.
 * Init records the positions and the mode, but the Play methods work from whatever is stored.
 */
using UnityEngine;

public class HandItem : MonoBehaviour {
    public HandTipType tipType;
    Vector3 m_SelfPos=Vector3.zero;
    Vector3 m_TargetPos=Vector3.zero;
    /// <summary>
    /// Scale类型
    /// </summary>
    /// <param name="startPos"></param>
    public void Init(Vector3 startPos)
    {
        m_SelfPos = startPos;
        tipType = HandTipType.Scale;
    }
    /// <summary>
    /// 移动类型
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="targetPos"></param>
    public void Init(Vector3 startPos,Vector3 targetPos)
    {
        m_SelfPos = startPos;
        m_TargetPos = targetPos;
        tipType = HandTipType.Move;
    }
    /// <summary>
    /// 开始播放移动动画
    /// </summary>
    /// <param name="runTime"></param>
    public void PlayMoveToTargetAni(float runTime)
    {
        // The true flag makes m_TargetPos a world position; a Move hand must have been set up with
        // the two-argument Init.
        TweenPosition tp=TweenPosition.Begin(gameObject, runTime, m_TargetPos,true);
        TweenAlpha ta = TweenAlpha.Begin(gameObject, runTime, 0);
        // The fade runs for the same time as the move, so the hand is removed once it has become
        // invisible at the target.
        ta.AddOnFinished(AniOver);
    }

    public void PlayScale()
    {
        TweenScale ts=TweenScale.Begin(gameObject, 0.5f, new Vector3(1.1f, 1.1f, 1));
        // PingPong swings back and forth between the current scale and 1.1 without end, until Stop
        // destroys the object.
        ts.style = UITweener.Style.PingPong;
    }
    /// <summary>
    /// 动画结束
    /// </summary>
    void AniOver()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="aPos"></param>
    public void SetPosition(Vector3 aPos)
    {
        transform.position = aPos;
    }
    /// <summary>
    /// 停止动画和提示
    /// </summary>
    public void Stop()
    {
        Destroy(gameObject);
    }
}
