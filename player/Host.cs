// The host: Unity's part and no more. It registers the scenes and prefabs, sets the screen, the
// language and persistentDataPath, loads IntroScene, runs frames at 60 a second and carries out
// the player's commands: wait, press, touch, draw, tilt, set, show, prefs, scene [NAME], quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
	/// <summary>
	/// One frame lasts 1/60 s. Wait, press, touch and each draw step advance time in whole frames
	/// of this length.
	/// </summary>
	const float Frame = 1f / 60f;

	/// <summary>persistentDataPath comes from PLAYER_DATA (else ./PlayerData), the language from PLAYER_LANGUAGE.</summary>
	public static void Boot(string dataPath = null)
	{
		// The world is cleared and the quitting flag reset before anything is registered. This
		// lets Boot run again on a fresh set of objects after a quit.
		EngineLoop.DestroyAll();
		Application.isQuitting = false;
		Screen.width = 1920;
		Screen.height = 1080;
		// An explicit argument wins, then PLAYER_DATA, then a PlayerData folder under the current
		// directory.
		Application.persistentDataPath = dataPath ?? Environment.GetEnvironmentVariable("PLAYER_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
		// A missing or unparsable PLAYER_LANGUAGE falls back to English.
		Application.systemLanguage = Enum.TryParse(Environment.GetEnvironmentVariable("PLAYER_LANGUAGE"), out SystemLanguage language) ? language : SystemLanguage.English;
		SceneManager.Register("IntroScene", IntroScene.Build);
		SceneManager.Register("FirstScene", FirstScene.Build);
		SceneManager.Register("LoadingScene", LoadingScene.Build);
		SceneManager.Register("PlayScene", PlayScene.Build);
		SceneManager.Register("LevelEditor", LevelEditorScene.Build);
		// Prefabs are registered through EngineLoop.Build before IntroScene loads, so scene code
		// can already reach them by path or through the Prefabs fields.
		EngineLoop.Build(Prefabs.Register);
		SceneManager.LoadNow("IntroScene");
	}

	public static void Wait(float seconds)
	{
		// The frame count is rounded and the quit flag is rechecked before every step. For
		// example, 1 s gives 60 steps and 0.01 s rounds 0.6 up to 1 step, but 0.005 s rounds 0.3
		// down to no step at all.
		for (int i = 0; i < Math.Round(seconds / Frame) && !Application.isQuitting; i++) EngineLoop.Step(Frame);
	}

	/// <summary>Carries out one command line and gives back what it printed.</summary>
	public static string Execute(string line)
	{
		// Runs of spaces count as one separator, and blank lines or lines starting with # return
		// empty output.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return "";
		var output = new StringBuilder();
		// numbers[i] matches words[i + 1], and any word that isn't a number becomes NaN so the
		// positions stay aligned. For example, "set Seed 1 2" gives [NaN, 1, 2], so x and y are
		// numbers[1] and numbers[2].
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		switch (words[0])
		{
			case "wait":
				// Without a number, wait runs for one second.
				Wait(numbers.Length > 0 ? numbers[0] : 1f);
				break;
			case "press":
				// press needs both an object name and a message name. With fewer words the target
				// stays null and the no-object message is printed.
				GameObject target = words.Length > 2 ? GameObject.Find(words[1]) : null;
				if (target == null) return output.Append("no active object " + (words.Length > 1 ? words[1] : "") + "\n").ToString();
				// The optional fourth word is passed as the found object when one by that name
				// exists, otherwise as the raw string.
				object arg = words.Length > 3 ? (object)GameObject.Find(words[3]) ?? words[3] : null;
				target.SendMessage(words[2], arg, SendMessageOptions.RequireReceiver);
				Wait(Frame);
				break;
			case "touch":
				// words[1] is the phase: "up" releases and any other word presses. numbers[0] is
				// that word's NaN, so x and y come from numbers[1] and numbers[2].
				Pointer(new Vector3(numbers[1], numbers[2]), words[1] != "up");
				Wait(Frame);
				break;
			case "draw":
				Draw(numbers);
				break;
			case "tilt":
				Input.acceleration = new Vector3(numbers[0], numbers[1], 0);
				break;
			case "set":
				GameObject moved = GameObject.Find(words[1]);
				if (moved == null) return output.Append("no active object " + words[1] + "\n").ToString();
				// Only x and y change; z is kept.
				moved.transform.position = new Vector3(numbers[1], numbers[2], moved.transform.position.z);
				break;
			case "show":
				// show lists every active root, or only roots with the given name. A named object
				// below a root is found by Find and printed separately.
				foreach (GameObject go in EngineLoop.AllObjects().Where(g => g.transform.parent == null && g.activeSelf))
					if (words.Length < 2 || go.name == words[1]) Show(go, 0, output);
				if (words.Length > 1 && GameObject.Find(words[1]) is GameObject one && one.transform.parent != null) Show(one, 0, output);
				// If a name was given and nothing was printed, the command reports the name as
				// missing.
				if (words.Length > 1 && output.Length == 0) output.Append("no active object " + words[1] + "\n");
				break;
			case "prefs":
				// A trailing run of ",0" entries collapses into one marker. For example,
				// "3,1,0,0,0" prints as "3,1,0...".
				foreach (var pair in PlayerPrefs.All()) output.Append(pair.Key + " = " + Regex.Replace(pair.Value, "(,0)+$", ",0...") + "\n");
				break;
			case "scene":
				if (words.Length > 1)
				{
					// The new scene gets one frame before the active scene name is printed.
					// Without a name, scene only prints the current one.
					SceneManager.LoadScene(words[1]);
					Wait(Frame);
				}
				output.Append(SceneManager.GetActiveScene().name + "\n");
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				output.Append("unknown command " + words[0] + "\n");
				break;
		}
		return output.ToString();
	}

	static void Pointer(Vector3 position, bool down)
	{
		Input.SetPointer(position, down);
	}

	/// <summary>Press at the first point, move through the rest a few frames apiece, release.</summary>
	static void Draw(float[] xy)
	{
		Pointer(new Vector3(xy[0], xy[1]), true);
		Wait(Frame);
		// The numbers are read as x,y pairs and any odd trailing number is ignored. Each segment
		// moves one frame per 20 units, with at least one step. For example, going from (0,0) to
		// (100,0) takes 5 steps, at x = 20, 40, 60, 80 and 100.
		for (int i = 2; i + 1 < xy.Length; i += 2)
		{
			Vector3 from = new Vector3(xy[i - 2], xy[i - 1]), to = new Vector3(xy[i], xy[i + 1]);
			int steps = Math.Max(1, (int)(Vector3.Distance(from, to) / 20f));
			for (int s = 1; s <= steps; s++)
			{
				Pointer(Vector3.Lerp(from, to, s / (float)steps), true);
				Wait(Frame);
			}
		}
		// The pointer is released wherever it ended up, which is the last point of the path.
		Pointer(Input.mousePosition, false);
		Wait(Frame);
	}

	static void Show(GameObject go, int depth, StringBuilder output)
	{
		// Inactive objects are skipped together with their whole subtree.
		if (!go.activeSelf) return;
		Vector3 p = go.transform.position;
		// Each level indents two spaces. The position uses at most two decimals in invariant
		// culture, so an object at (1.5, -3) prints as "(1.5, -3)".
		output.Append(new string(' ', depth * 2)).Append(go.name).Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y));
		// Components are listed in their order on the object. Sprites print only when set, and
		// audio only while a clip is playing.
		foreach (Component c in go.GetComponents<Component>())
			switch (c)
			{
				case UILabel label: output.Append(" label=\"" + label.text + "\""); break;
				case UISprite sprite: output.Append(" sprite=" + sprite.spriteName); break;
				case UI2DSprite sprite2D when sprite2D.sprite2D != null: output.Append(" sprite=" + sprite2D.sprite2D.name); break;
				case SpriteRenderer renderer when renderer.sprite != null: output.Append(" sprite=" + renderer.sprite.name); break;
				case UnityEngine.UI.Text text: output.Append(" text=\"" + text.text + "\""); break;
				case AudioSource audio when audio.isPlaying && audio.clip != null: output.Append(" audio=" + audio.clip.name); break;
			}
		output.Append('\n');
		foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, output);
	}
}
