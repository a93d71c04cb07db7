using UnityEngine;
using AVOSCloud;
/// <summary>
/// Holds only two empty strings; every Unity callback is empty.
/// </summary>
public class AVOSCloudTest : MonoBehaviour
{

	private string msg = string.Empty;
	private string gameId = string.Empty;

	void OnGUI ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
