// LoadingScene: LoadingSceneManager types "Loading..." into its label, then loads the scene the
// previous screen named in Director.nextSceneName.
using UnityEngine;

public static class LoadingScene
{
	public static void Build()
	{
		global::Build.Camera();
		UILabel label = global::Build.Label("LoadingLabel", null);
		global::Build.Obj("LoadingSceneManager").AddComponent<LoadingSceneManager>().loadingText = label;
	}
}
