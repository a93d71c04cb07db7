/*
 * Catches snow objects touching the candy and leaves a frozen copy of each one stuck at the
 * contact point, hiding the original. The copies are kept in order so the oldest can be removed
 * when too many build up, and callers can read the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class Candy : MonoBehaviour
{
    public FairyFloss manager;

    List<GameObject> list_Snow=new List<GameObject>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(FairyFloss aManager)
    {
        manager = aManager;
    }

    void OnTriggerEnter(Collider go)
    {
        if (go.name == "snow")
        {
            // Snow is ignored until Init has supplied a manager.
            if (manager == null)
            {
                return;
            }
            GameObject snowClone = Instantiate<GameObject>(go.gameObject);
            // The oldest copy is removed before the new one is added, so once 1001 copies are held
            // the list stays at 1001.
            if (list_Snow.Count > 1000)
            {
                //防止糖上雪过多
                GameObject snowDel = list_Snow[0];
                list_Snow.RemoveAt(0);
                Destroy(snowDel);
            }
            list_Snow.Add(snowClone);
            go.gameObject.SetActive(false);
            Rigidbody body = snowClone.GetComponent<Rigidbody>();
            if (body != null)
            {
                // Without its rigidbody and with its collider off, the copy stays put and cannot
                // trigger this handler again.
                Destroy(body);
            }

            snowClone.GetComponent<Collider>().enabled = false;
            snowClone.transform.parent = transform.parent;

            snowClone.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
            snowClone.transform.position = go.transform.position;
        }

    }
	public int GetCandSnowCount(){
		if(list_Snow!=null)
			return list_Snow.Count;
		return 0;
	}
	
	public void EnableCollider(bool isEnable)
	{
		Collider[] colliders = GetComponents<Collider>();
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = isEnable;
		}
	}


}
