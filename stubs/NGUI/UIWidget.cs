// Stand-in for the NGUI UI library: widgets, progress bar, button. Not NGUI's code; just what the scripts call.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public class AnchorPoint
	{
		public float relative;
	}

	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public Vector2 localSize;
	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Math.Clamp(value, 0f, 1f); }
	}
}

public class UIButton : MonoBehaviour
{
}
