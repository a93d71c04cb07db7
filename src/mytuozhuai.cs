/*
 * Lets the player drag an item onto its target, which is whatever GameObject.Find returns for this
 * object's own name. While the button is held, the item follows the mouse. Within 3.7 units it
 * becomes the target's child at local zero, its colliders are turned off and the animator goes to
 * happy. Released elsewhere, it returns to its start with the sad flag. OnMouseUp counts correct
 * placements down in BoxScript.i, and at zero it sets BoxScript.open and raises BoxScript.Count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mytuozhuai : MonoBehaviour
{
    GameObject _boxObject;
    Vector3 _vec3TargetScreenSpace;//目标游戏物体在Camera屏幕空间坐标
    Vector3 _vec3TargetWorldSpace;//目标游戏物体在世界空间中的坐标
    Transform _trans;
    Vector3 _vec3MouseScreenSpace;
    Vector3 _vec3Offset;
    Vector3 _FirstTargetPosition;//鼠标第一次按到物品的坐标
    public Transform Box;
    void Start()
    {
        myAni = gameObject.GetComponent<Animator>();

    }
    void Update()
    {
       
    }   
    void Awake()
    {
        _trans = transform;//获取Transform组件
    }
     Animator myAni;
    //修改箱子本身的渲染层级(当物品被拉起以后可以设置成最高)
    void DoSetAllChildSortingOrder(bool restoreFlag)
    {
        // false adds 10 and true subtracts 10 on every child, so a press followed by a release
        // leaves the orders unchanged; each child must have a SpriteRenderer.
        if (!restoreFlag)
        {
            List<Transform> _childList = new List<Transform>();
            foreach (Transform child in transform)
            {
                _childList.Add(child);
                SpriteRenderer _sprite1 = child.gameObject.GetComponent<SpriteRenderer>();
                _sprite1.sortingOrder += 10;
            }
        }
        else
        {
            List<Transform> _childList = new List<Transform>();
            foreach (Transform child in transform)
            {
                _childList.Add(child);
                SpriteRenderer _sprite1 = child.gameObject.GetComponent<SpriteRenderer>();
                _sprite1.sortingOrder -= 10;
            }
        }
    }
    IEnumerator OnMouseDown()
    {

        DoSetAllChildSortingOrder(false);
        //获取目标游戏物体当前的屏幕空间坐标
        //#在Camera中是一个重载类meinCamera.worldToScreenPoint（）方法是Camera的方法函数
        //#因此在使用时需要制定是使用哪一个Camera的方法worldToScreenPoint
        //选择MainCamera的worldToScreenPoint方法。由于整个游戏只有一个Camera，所以可以写MainCamera也可以使用Find（物体名）查找一下。
        BoxScript._isShowHand = true;
            
        _FirstTargetPosition = _trans.position;
        // The object's screen depth is kept as z, so mouse points convert back to world points at
        // the item's own depth.
        _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(_trans.position);
        //将当前鼠标ui坐标转换为世界空间坐标
        _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
        //由于发射射线，也即是得到物体的世界坐标，这里为了防止物体的坐标点过于集中与鼠标点击的坐标点（即xy坐标点相同 AirWall第一次接触）。所以加入offset
        _vec3Offset = _trans.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);//设置物体坐标偏移
        // One pass per fixed update for as long as the left button stays down.
        while (Input.GetMouseButton(0))
        {
            _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
            _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace) + _vec3Offset;
            _trans.position = _vec3TargetWorldSpace;
            //在GameObject上Find目标物体名，也即是把位置对应的UI物体找到，就可以获取到他身上的positon了！
            //判断是否放置到了相应的位置，或者查找类似物体，当物品与箱子的距离小于3.7时，物品会自动跳到箱子代表的位置。

            if (Vector3.Distance(this.transform.position, GameObject.Find(gameObject.name).transform.position) < 3.7f)
            {
                //这个做法将物品作为箱子的child。
                transform.parent = GameObject.Find(gameObject.name).transform;
                // Each pass still moves the item with the mouse first, so the snap is redone
                // whenever the cursor keeps it within 3.7 units.
                transform.localPosition = Vector3.zero;

                //位置正确，则无法被拉起
                gameObject.transform.GetComponent<Collider>().enabled=false;
                // With both colliders off, the item can no longer receive mouse presses, so it
                // cannot be dragged again.
                gameObject.transform.GetComponent<BoxCollider>().enabled=false;

                myAni.SetBool("toHappy", true);
                myAni.SetBool("toSad", false);
                yield return new WaitForFixedUpdate();
            }
            yield return new WaitForFixedUpdate();
        }
        // Runs only once the button is up; an unsnapped item gets its BoxCollider back and returns
        // to where the press began.
        if (gameObject.transform.position != GameObject.Find(gameObject.name).transform.position
            && !(Input.GetMouseButton(0)))
        {
            gameObject.transform.GetComponent<BoxCollider>().enabled = true;
            gameObject.transform.position = _FirstTargetPosition;
            
            
            myAni.SetBool("toSad", true);
            myAni.SetBool("toHappy", false);
            
        }
    }
    IEnumerator OnMouseUp()
    {

        DoSetAllChildSortingOrder(true);
        // Counts only items that are now children of the target and have moved from their starting
        // point.
        if (transform.parent == GameObject.Find(gameObject.name).transform
            && gameObject.transform.position != _FirstTargetPosition)
        {

            if (gameObject.transform.localPosition.x == transform.localPosition.x //确保物品正确的放到了相应的位置
                   && gameObject.transform.position == GameObject.Find(gameObject.name).transform.position
                   && !Input.GetMouseButton(0))
                
            {
                //**********释放时，音效播放
                AudioMgr.Instance().Play("s209_boxin", AudioMgr.SOUND_TYPE.OtherSound, false);
                // BoxScript.i holds the number of items still to place; each counted release
                // lowers it by one.
                BoxScript.i--;
            }
        }

        // Every release that finds i at zero runs this, so Count rises again on each such release.
        if (BoxScript.i == 0)
        {
            BoxScript.open = true;//作判断打开箱子
            BoxScript.Count++;
        }

        yield return new WaitForFixedUpdate();
    }

}
