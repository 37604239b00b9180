// The prefabs the game loads by Resources path, and the few the scenes hold by reference.
using UnityEngine;

public static class Prefabs
{
	/// <summary>
	/// These, along with the cloud arrays, are held by reference rather than registered under a
	/// Resources path.
	/// </summary>
	public static GameObject Hint, StarPang, FlyingCoin;
	public static GameObject[] DefaultClouds, PurpleClouds, GrayClouds;

	/// <summary>Registers the seed, avocado, star, every obstacle id the level files use, fan, portal and decorations.</summary>
	public static void Register()
	{
		// The seed is a dynamic body with a 0.35 circle collider. Its Face child's renderer starts
		// on the seed_hit sprite and is handed to SeedFaceController.
		GameObject seed = Body("Seed", "Seed", "seed_idle", RigidbodyType2D.Dynamic);
		seed.AddComponent<CircleCollider2D>().radius = 0.35f;
		seed.AddComponent<SeedController>();
		seed.AddComponent<SeedFaceController>().seedFace = Build.Renderer(Build.Obj("Face", seed.transform), "seed_hit");
		Resources.Register("GamePlay/Seed", seed);

		GameObject avocado = Item("AvocadoChr", "AvocadoBody", "avocado_body");
		// The avocado gets a 1.2 by 1.2 trigger centred on it.
		Trigger(avocado, new Vector2(1.2f, 1.2f), Vector2.zero);
		Resources.Register("GamePlay/AvocadoChr", avocado);

		GameObject star = Item("Star", "Star", "star");
		CircleCollider2D starArea = star.AddComponent<CircleCollider2D>();
		starArea.radius = 0.3f;
		starArea.isTrigger = true;
		Resources.Register("GamePlay/Star", star);

		// The second argument becomes ObjectId.id: 1, 2, 3, 5 and 6 here, with 4 for the
		// trampoline below.
		Obstacle("Obstacle_1", 1).AddComponent<ObstacleManager>();
		Obstacle("Wood_1", 2).AddComponent<WoodController>();
		Obstacle("Roller_M", 3, round: true).AddComponent<ConveyorController>();
		Obstacle("Wire_1", 5).AddComponent<WireController>();
		Obstacle("WireDestroyer", 6).AddComponent<WireDestroyer>();

		GameObject trampoline = Obstacle("Trampoline_1", 4);
		// The solid 1.6 by 0.3 box is paired with a taller 1.6 by 1.2 trigger raised 0.45. The
		// TrampolineJump state is 0.3 s long and fires the Jump event at 0.05 s.
		trampoline.GetComponent<BoxCollider2D>().size = new Vector2(1.6f, 0.3f);
		Trigger(trampoline, new Vector2(1.6f, 1.2f), new Vector2(0f, 0.45f));
		trampoline.AddComponent<Animator>().AddState("TrampolineJump", 0.3f, false, (0.05f, "Jump"));
		trampoline.AddComponent<TrampolineManager>();

		GameObject fan = Item("Fan", "Fan", "fan_body");
		fan.AddComponent<BoxCollider2D>().size = new Vector2(1f, 0.5f);
		FanController fanController = fan.AddComponent<FanController>();
		// The blade and the effect area are children of the fan. The area carries the unit
		// trigger, and both its scripts point back to the same FanController. The Wind particle
		// system sits under the area.
		fanController.fan = Build.Obj("Blade", fan.transform);
		Build.Renderer(fanController.fan, "fan_blade");
		GameObject area = Build.Obj("EffectArea", fan.transform);
		fanController.effectArea = Build.Renderer(area, "fan_area");
		Trigger(area, Vector2.one, Vector2.zero);
		area.AddComponent<FanEffecter>().mother = fanController;
		area.AddComponent<FanEffectAreaDetector>().myParent = fanController;
		fanController.windEffect = Build.Obj("Wind", area.transform).AddComponent<ParticleSystem>();
		Resources.Register("Obstacles/Fan", fan);

		GameObject portal = Build.Obj("Portal", null, "Portal");
		portal.AddComponent<PortalController>().thisSprite = Build.Renderer(Build.Obj("Sprite", portal.transform), "portal");
		Resources.Register("Obstacles/Portal", portal);

		// This builds Deco_1 and Deco_2, each drawn tiled, with decoration_type set to 1 or 2.
		for (int n = 1; n <= 2; n++)
		{
			GameObject deco = Item("Deco_" + n, "GroundDeco", "deco_" + n);
			deco.GetComponent<SpriteRenderer>().drawMode = SpriteDrawMode.Tiled;
			deco.AddComponent<DecoManager>().decoration_type = n;
			Resources.Register("Decoration/Deco_" + n, deco);
		}

		Hint = Asset(Item("Hint", "Hint", "hint"));
		StarPang = Asset(Build.Sprite("StarPang", null, "star_pang").gameObject);
		FlyingCoin = Asset(Build.Sprite("FlyingCoin", null, "coin").gameObject);
		DefaultClouds = new[] { Cloud("Cloud_1"), Cloud("Cloud_2"), Cloud("Cloud_3") };
		PurpleClouds = new[] { Cloud("PurpleCloud_1"), Cloud("PurpleCloud_2") };
		GrayClouds = new[] { Cloud("GrayCloud_1"), Cloud("GrayCloud_2") };
	}

	static GameObject Asset(GameObject go)
	{
		// Objects built here are handed to EngineLoop.MakeAsset and kept only in the static
		// fields.
		EngineLoop.MakeAsset(go);
		return go;
	}

	/// <summary>
	/// The sprite name is the lowercased object name, for example "PurpleCloud_1" uses
	/// "purplecloud_1", and clouds get no tag.
	/// </summary>
	static GameObject Cloud(string name) => Asset(Item(name, null, name.ToLower()));

	static GameObject Item(string name, string tag, string sprite)
	{
		GameObject go = Build.Obj(name, null, tag);
		Build.Renderer(go, sprite);
		return go;
	}

	static GameObject Body(string name, string tag, string sprite, RigidbodyType2D type)
	{
		GameObject go = Item(name, tag, sprite);
		go.AddComponent<Rigidbody2D>().bodyType = type;
		return go;
	}

	static void Trigger(GameObject go, Vector2 size, Vector2 offset)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		box.offset = offset;
		box.isTrigger = true;
	}

	/// <summary>A unit box (or disc) obstacle, scaled by its level data; registered under Obstacles/id.</summary>
	static GameObject Obstacle(string id, int number, bool round = false)
	{
		// Obstacles are kinematic, tagged Obstacle and drawn with the lowercased id, so "Roller_M"
		// uses "roller_m". A round obstacle gets a circle collider left at its default radius.
		GameObject go = Body(id, "Obstacle", id.ToLower(), RigidbodyType2D.Kinematic);
		if (round) go.AddComponent<CircleCollider2D>();
		else go.AddComponent<BoxCollider2D>();
		go.AddComponent<ObstacleId>().id = number;
		Resources.Register("Obstacles/" + id, go);
		return go;
	}
}
