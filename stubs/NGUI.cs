// Stand-in for the NGUI user-interface kit: widgets that hold what the game shows (label text,
// sprite names, 2D sprites, colour and alpha, size), buttons with their tween target, and
// TweenAlpha, which fades its object's widget over engine time. Nothing is drawn.
using System;
using UnityEngine;

/// <summary>Marks NGUI types that an obfuscator must leave alone; it does nothing here.</summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
public class DoNotObfuscateNGUI : Attribute
{
}

/// <summary>Base of everything NGUI shows: colour (with alpha) and size in pixels.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>Snaps the widget to whole pixels: position rounded, scale 1.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), p.z);
		transform.localScale = new Vector3(1f, 1f, 1f);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

/// <summary>A sprite from an atlas, named by spriteName.</summary>
public class UISprite : UIWidget
{
	public string spriteName = "";
}

/// <summary>A widget that shows a Unity Sprite.</summary>
public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

/// <summary>A button; tweenTarget is the object its hover and press tint would act on (none when null).</summary>
public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;

	void Awake()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}
}

/// <summary>
/// Fades the alpha of the widget on its object from <see cref="from"/> to <see cref="to"/> over
/// <see cref="duration"/> seconds of engine time. As in NGUI, the tween plays while the component
/// is enabled and disables itself at the end.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 0f;
	public float duration = 1f;

	float factor;          // 0 at from, 1 at to
	int direction = 1;

	public float value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : from + (to - from) * factor; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
	}

	/// <summary>Goes back to the start of the forward play and shows it.</summary>
	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0f : 1f;
		Apply();
	}

	public void PlayForward() { Play(true); }

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = Math.Min(1f, Math.Max(0f, factor + direction * step));
		Apply();
		if ((direction > 0 && factor >= 1f) || (direction < 0 && factor <= 0f))
			enabled = false;
	}

	void Apply()
	{
		value = from + (to - from) * factor;
	}
}
