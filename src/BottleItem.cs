/*
 * A draggable bottle hangs from a 2D spring joint under gravity, and dragging it down past a fixed
 * height selects its sand colour. Drag start and end loosen and then restore the spring. Update
 * watches the height during a drag, and Chosen reports the colour to the shared manager and shuts
 * the bottle down.
 */
using UnityEngine;

public class BottleItem : UIDragObject
{
    public BottleColor type;
    public UISprite sand;
    public SpringJoint2D springJoint2d;
    public GameObject bottle;
    public Animation ani;


    
    
    private bool isDrag = false;

    private bool isChosen = false;

    /// <summary>
    /// This is a local y threshold: a bottle dragged to y = -810 counts as chosen on the next
    /// frame.
    /// </summary>
    private float chosenPosY = -800;
    

    public void Init(BottleColor aType)
    {
        type = aType;
        // Multi uses a separate sprite left untinted, while every other colour tints the
        // single-colour sprite.
        if (type != BottleColor.Mutli)
        {
            sand.spriteName = "s204_bottlein_1";
            sand.color = FairyFlossMgr.Instance().GetBottleColorValue(type);
        }
        else
        {
            sand.spriteName = "s204bottlein_3";
            sand.color = Color.white;
        }
        isChosen = false;
        isDrag = false;
    }


	void OnDragStart()
	{
	    isDrag = true;
	    // Zero gravity and a near-zero spring frequency let the pointer move the bottle almost
	    // freely.
	    GetComponent<Rigidbody2D>().gravityScale = 0.0f;
		springJoint2d.frequency = .01f;
		
	}
	void OnDragEnd()
	{
		// This skips the restore when Update has already ended the drag by choosing the bottle, or
		// GoBack has cleared it.
		if (!isDrag)
            return;

	    isDrag = false;
		GetComponent<Rigidbody2D>().gravityScale = 0.5f;
        springJoint2d.frequency = .6f;
    }

	void Update()
	{
	    if (isDrag)
	    {
            if (transform.localPosition.y <= chosenPosY)
            {
                isDrag= false;
                Chosen();
            }
	    }
        
	}
	/// <summary>
	/// 如果没选中，我们让瓶子弹回
	/// </summary>
	public void GoBack(){
		isDrag = false;

        springJoint2d.frequency = 1.0f;
        springJoint2d.distance = 0.0f;
        GetComponent<Rigidbody2D>().drag = 10;
        GetComponent<Collider2D>().enabled = false;
    }

    void Chosen()
    {
        AudioMgr.Instance().Play("s204_shengzi", AudioMgr.SOUND_TYPE.OtherSound, false);
        isChosen = true;
        isDrag = false;
        GetComponent<Collider2D>().enabled = false;
        // Disabling the component stops Update from running on a bottle that has already been
        // chosen.
        this.enabled = false;
        springJoint2d.frequency = 1.0f;
        springJoint2d.distance = 0.0f;
        bottle.SetActive(false);
        FairyFlossMgr.Instance().ChooseBottleColor(type);
    }
    
    void OnClick()
    {

        // The integer overload of Random.Range gives a sideways push from -30 to 29.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-30, 30), 0));
    }
	
	
	public bool IsChosen(){
		return isChosen;
	}
	
	public void DisableCollider(){
		GetComponent<Collider2D>().enabled=false;
	
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        // This yields 0 or 1, which picks one of two collision sounds.
        int randomAudio = Random.Range(0,2);
        AudioMgr.Instance().Play(randomAudio == 0 ? "s204_pingzipengzhuang1" : "s204_pingzipengzhuang2", AudioMgr.SOUND_TYPE.OtherSound, false);
    }

}
