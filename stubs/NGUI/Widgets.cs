// Stand-in for NGUI's widgets and atlas, its button colour, and the NGUI joystick.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISpriteData
{
	public string name;
}

// Answers by sprite name; when replacement is set, every call goes to the replacement.
public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		return replacement != null ? replacement.GetSprite(name) : spriteList.Find(s => s.name == name);
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Pressed
	}

	public State state;
}

public class NGUIJoystick : MonoBehaviour
{
	// From -1 to 1 on each axis, set by the player's thumb.
	public Vector2 position;
}
