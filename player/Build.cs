// Builder helpers for the host's scenes and prefabs: what the editor's inspector would set up.
using UnityEngine;

public static class Build
{
	public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
	{
		// SetParent with worldPositionStays false keeps the new object's default local position,
		// so it sits at its parent's origin. The tag is set only when one is given, and the active
		// flag is applied last.
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	public static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, Transform parent, string spriteName = "")
	{
		UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>An NGUI button: a box collider for taps, UIButton, and a label child when given.</summary>
	public static GameObject Button(string name, Transform parent, string label = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		// The button tweens itself. Any label child is always named "Label", so Host's show lists
		// a button's text on a separate Label line beneath it.
		go.AddComponent<UIButton>().tweenTarget = go;
		if (label != null) Label("Label", go.transform, label);
		return go;
	}

	public static AudioClip Clip(string name, float length = 0.5f) => AudioClip.Create(name, length);

	/// <summary>
	/// This sprite carries nothing but its name, which is what Host's show prints for
	/// SpriteRenderers and UI2DSprites.
	/// </summary>
	public static UnityEngine.Sprite Blank(string name) => new UnityEngine.Sprite { name = name };

	public static SpriteRenderer Renderer(GameObject go, string spriteName = null)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		if (spriteName != null) r.sprite = Blank(spriteName);
		return r;
	}

	public static Camera Camera(string name = "Main Camera")
	{
		// The camera is tagged MainCamera and placed 10 units back on z.
		Camera cam = Obj(name, null, "MainCamera").AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}
}
