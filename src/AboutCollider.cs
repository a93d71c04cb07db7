using UnityEngine;

public class AboutCollider : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		// Adds mytuozhuai at start, so it need not be set on the object in the scene.
		gameObject.AddComponent<mytuozhuai> ();
	}
}
