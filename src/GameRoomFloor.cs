/*
 * Represents one floor of the room. Init stores its index, floor number and animal, and places its
 * ladder on the left or right. It also shrinks the box to a quarter of its size and shows the
 * animal icon. PlayBoxAni(true) grows the box to full size, raises its draw order above the scene
 * and disables its collider. PlayBoxAni(false) plays the scale tween in reverse and lets PlayOver
 * restore the lower depths when it finishes. SetDefault restores the small frame sprite and turns
 * the collider back on.
 */
using UnityEngine;
/// <summary>
/// 游戏层.
/// </summary>
public class GameRoomFloor : MonoBehaviour {

    private int floor;

    private int index;
    private string animalName = string.Empty;
    public UISprite ladder;

    public UISprite box;
    public UISprite icon;

    public GameObject go_Box;

    private AnimalType animalType;
    public UIPanel boxPanel;


    /// <summary>
    /// 初始化.
    /// </summary>
    /// <param name="aIndex">A index.</param>
    public void Init(int aIndex, AnimalType aType, string aName, bool isLeft)
    {
        // The index is clamped to 0 to 8, so the floor number is 1 to 9; for example, index 2
        // gives floor 3.
        if (aIndex < 0)
        {
            aIndex = 0;
        }

        if (aIndex > 8)
        {
            aIndex = 8;
        }

        index = aIndex;
        floor = index + 1;
        // The ladder x matches the player's turning points at plus or minus 360.
        float x = isLeft ? -360 : 360;
        ladder.transform.localPosition = new Vector3(x, 45, 0);
        go_Box.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        animalType = aType;
        animalName = aName;

        icon.spriteName = animalName;
        icon.MakePixelPerfect();
        icon.transform.localScale = new Vector3(1.7f, 1.7f, 1.0f);

    }
    /// <summary>
    /// 获取层数.
    /// </summary>
    /// <returns>The floor.</returns>
    public int GetFloor()
    {
        return floor;
    }
    /// <summary>
    /// 获取索引.
    /// </summary>
    /// <returns>The index.</returns>
    public int GetIndex()
    {
        return index;
    }

    /// <summary>
    /// 盒子动画.
    /// </summary>
    /// <param name="isPlay">If set to <c>true</c> is play.</param>
    public void PlayBoxAni(bool isPlay)
    {

        if (isPlay)
        {
            // The panel order and sprite depths are raised so the enlarged box and icon draw above
            // the rest of the scene.
            boxPanel.sortingOrder = 20;
            box.depth = 15;
            icon.depth = 16;
            box.spriteName = "s207_framebig";
            icon.gameObject.SetActive(true);
            TweenScale.Begin(go_Box, 0.5f, Vector3.one);
            // The collider is disabled so the player cannot trigger this box again while it is
            // open.
            go_Box.GetComponent<Collider2D>().enabled = false;
            AudioMgr.Instance().Play("s207_question", AudioMgr.SOUND_TYPE.OtherSound, false);
        }
        else
        {
            TweenScale ts = go_Box.GetComponent<TweenScale>();
            // PlayOver lowers the depths only once the shrink finishes, while the panel order
            // drops back to 0 at once.
            ts.AddOnFinished(PlayOver);
            ts.PlayReverse();
            boxPanel.sortingOrder = 0;
        }
    }

    public void PlayOver()
    {
        box.depth = 4;
        icon.depth = 5;
    }


    /// <summary>
    /// 设置默认层.
    /// </summary>
    public void SetDefault()
    {
        box.spriteName = "s207_frame";
        box.MakePixelPerfect();
        go_Box.GetComponent<Collider2D>().enabled = true;
    }

    public string GetAnimalName()
    {
        return animalName;
    }

    public AnimalType GetAnimalType()
    {
        return animalType;
    }



}
