// LevelEditor: the stage the level files are made in; it loads and plays nothing by itself.
using UnityEngine;
using Make = Build;

public static class LevelEditorScene
{
	public static void Build()
	{
		Make.Camera();
		GameManager gm = Make.Obj("GameManager").AddComponent<GameManager>();
		gm.mode = Mode.LevelEditorMode;
		gm.hintPrefab = Prefabs.Hint;
		Make.Obj("LevelManager").AddComponent<LevelManager>();
		PlayScene.Sky();
	}
}
