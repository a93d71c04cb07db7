/*
 * Lets the player drag an object whose first child acts as a spark. When that child comes within
 * 1.5 units of the object named s209_huo, this object is destroyed, the fire object is activated
 * and BoxScript.isStartDoFire is set. After more than 3 seconds of holding, the B_Huo flag follows
 * whether layer 0 is in the Huo state. Released before that, the object gets a Rigidbody and is
 * destroyed 2.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class tuzhuai : MonoBehaviour {
    Vector3 _vec3TargetScreenSpace;//目标游戏物体在Camera屏幕空间坐标
    Vector3 _vec3TargetWorldSpace;//目标游戏物体在世界空间中的坐标
    Transform _trans;
    Vector3 _vec3MouseScreenSpace;
    Vector3 _vec3Offset;
	    /// <summary>
	    /// Adds up across every drag and is never reset, so later drags can pass the 3 second mark
	    /// at once.
	    /// </summary>
	    float holdTime;
    void Start () {
        Rigidbody _rig = gameObject.GetComponent<Rigidbody>();
    }

    void Update () {

    }


    void Awake()
    {
        _trans = transform;//获取Transform组件
    }


    IEnumerator OnMouseDown()
    {
       
        _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(_trans.position);
        _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
        // Offset between the item and the clicked point keeps the grab point under the cursor
        // during the drag.
        _vec3Offset = _trans.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);//设置物体坐标偏移
        while (Input.GetMouseButton(0))
        {
            _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
            _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace) + _vec3Offset;
            _trans.position = _vec3TargetWorldSpace;
            // The fire object is looked up by name on every pass; GameObject.Find only returns
            // active objects.
            GameObject huo_obj = GameObject.Find("s209_huo").gameObject;
            GameObject xinghuo = transform.GetChild(0).gameObject;
            if (Vector3.Distance(xinghuo.transform.position, huo_obj.transform.position) < 1.5f)
            {
              
                // Destroy takes effect at the end of the frame, which also ends this coroutine.
                Destroy(transform.gameObject);
                huo_obj.SetActive(true);
                        BoxScript.isStartDoFire = true;
            }
            // deltaTime is added once per pass of the loop.
            holdTime = holdTime + Time.deltaTime;
            yield return new WaitForFixedUpdate();
            if (holdTime > 3f)
            {
                Animator myAni = gameObject.GetComponent<Animator>();
                // The state is read before the null check on myAni, so a missing Animator fails
                // here.
                AnimatorStateInfo astate = myAni.GetCurrentAnimatorStateInfo(0);
                if (myAni)
                {
                    if (astate.IsName("Huo"))
                    {
                        myAni.SetBool("B_Huo", true);
                    }
                    else
                    {
                        myAni.SetBool("B_Huo", false);
                    }
                }
            }

        }
        // The loop ends once the button is up, even when the release came a frame before this step.
        if (!Input.GetMouseButton(0))
        {
            // A new Rigidbody lets physics, including gravity by default, move the released object
            // until it is removed.
            gameObject.AddComponent<Rigidbody>();
            Destroy(gameObject, 2.5f);
        }
    }
}
