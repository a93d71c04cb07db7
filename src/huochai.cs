/*
 * Makes a match that starts faded with no collider; once enabled, hovering spawns one myhuochai
 * copy at position, and another spawns only after that copy is destroyed.
 */
using UnityEngine;

public class huochai : MonoBehaviour
{
    public GameObject myhuochai;

    private GameObject inmyhuochai;

    public Transform position;
    public GameObject Line;
    private bool shuliang = true;

    // Use this for initialization
    void Start()
    {
        // BoxScript restores full alpha and the collider in the final round.
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.2f);
        GetComponent<BoxCollider>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (inmyhuochai == null)
        {
            shuliang = true;
        }
    }

    public void OnMouseEnter()
    {
        if (shuliang)
        {
            inmyhuochai = Instantiate(myhuochai, position.position, Quaternion.identity) as GameObject;
            GetComponent<SpriteRenderer>().color = new Color(1, 1.5f, 1, 1);
            shuliang = false;
        }
    }
}
