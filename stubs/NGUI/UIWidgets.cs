// Stand-in for the NGUI package: the widgets and controls the game's UI scripts set and read.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the drawn widgets: a tint color whose alpha is the widget's alpha.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
	public string text = "";
	public Font trueTypeFont;
}

/// <summary>A widget drawing a sprite.</summary>
public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

/// <summary>A panel; its alpha (0 to 1) applies to everything drawn under it.</summary>
public class UIPanel : MonoBehaviour
{
	[SerializeField] private float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

/// <summary>A bar whose value is kept between 0 and 1.</summary>
public class UIProgressBar : MonoBehaviour
{
	[SerializeField] private float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar
{
}

/// <summary>A scroll bar: its value is the scroll position (0 to 1), its alpha how visible it is.</summary>
public class UIScrollBar : UIProgressBar
{
	public float alpha = 1f;
}

/// <summary>A drop-down list of strings; value is the selected one.</summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;

	public void AddItem(string text)
	{
		items.Add(text);
	}
}
