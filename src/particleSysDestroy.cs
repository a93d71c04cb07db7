using UnityEngine;

public class particleSysDestroy : MonoBehaviour {

	private float timeid = 0.0f ;
	public  float endtime = 2.0f;//设置释放时长
		
	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

		timeid += Time.deltaTime;
		
		// Destroys the whole object after endtime seconds of updates, 2 by default.
		if (timeid > endtime) {
			
			//销毁自身
			Destroy(this.gameObject);
		}
	}
		
	
}
