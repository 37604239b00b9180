/*
 * Shows a "Loading..." label typed one character per loadingSceneTypingIntrv seconds while any
 * playing music fades out. It then waits loadingSceneTime and asynchronously loads the scene named
 * by Director.nextSceneName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using WellaZo;

public class LoadingSceneManager : MonoBehaviour {

	public UILabel loadingText;
	char[] loading;

	public LoadingSceneManager()
	{
		loading = "Loading...".ToCharArray();
		
	}

	// Use this for initialization
	void Awake () {
		loadingText.text = string.Empty;
		Utilities.Instance.SetCameraAsect();
	}
	
	void Start () {
		if(!SoundController.Instance.IsMusicOff())
		{
			SoundController.Instance.FadeOutVolume();
		}

		StartCoroutine(TypeLoading());
	}

	IEnumerator TypeLoading()
	{
		int index = 0;
		while(index < loading.Length)
		{
			loadingText.text += loading[index];
			index++;
			yield return new WaitForSeconds(Director.Instance.loadingSceneTypingIntrv);
		}
		
		yield return new WaitForSeconds(Director.Instance.loadingSceneTime);

		// Whoever opens this scene, such as PlayGame, must set Director.nextSceneName beforehand.
		SceneManager.LoadSceneAsync(Director.nextSceneName);
	}
}
