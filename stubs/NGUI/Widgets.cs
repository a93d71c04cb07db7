// Stand-in for NGUI (Tasharen's UI library, global namespace): widgets, sprites, panels, the root, grids,
// scroll views and the input field, with the members the game's scripts use. The art is missing, so a
// sprite is its name, colour, depth and size.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public override float alpha { get { return color.a; } set { color.a = value; } }
	/// <summary>Sizes the widget to its art; the art is a blank placeholder, so the size stays.</summary>
	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public Type type;
	float mFill = 1f;
	/// <summary>How much of a Filled sprite shows, 0 to 1.</summary>
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
	public UIAtlas atlas { get; set; }
}

public class UITexture : UIBasicSprite { }
public class UI2DSprite : UIBasicSprite { }
public class UIAtlas : MonoBehaviour { }

public class UIPanel : UIRect
{
	float mAlpha = 1;
	public int depth;
	public int sortingOrder;
	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UIRoot : MonoBehaviour
{
	public int manualWidth = 1024;
	public int manualHeight = 768;
}

/// <summary>Lays its active children out in rows of maxPerLine (0: one row), cellWidth by cellHeight.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200;
	public float cellHeight = 200;
	public int maxPerLine;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow) Reposition();
	}

	public void Reposition()
	{
		repositionNow = false;
		int i = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			i++;
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	float mValue;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar verticalScrollBar;
}

/// <summary>A text field: the host types into it.</summary>
public class UIInput : MonoBehaviour
{
	public string value = "";
}
