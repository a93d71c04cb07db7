using UnityEngine;

public class BiaoqingItem : MonoBehaviour {

	GameObject[] AllCell;

	float WaitTime = 3;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

		// After 3 s of game time, parents this object to the one Find returns for its own name,
		// once within 1.2 units, and centres it there.
		if(Time.time >= WaitTime && Vector3.Distance(this.transform.position,GameObject.Find(this.gameObject.name).transform.position)<1.2f)
			{  
				this.transform.parent = GameObject.Find(this.gameObject.name).transform; 

				this.transform.localPosition = Vector3.zero;
				
			}
				
		}

}
