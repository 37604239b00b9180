/*
 * Marks the free-pot intro as active and, half a second later, loads FirstScene, where
 * GrowingPopupHandler.Init then hands out the free pot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WellaZo;
using UnityEngine.SceneManagement;

public class GrowingPotNaviPopupHandler : MonoBehaviour {

	public void PushOK()
	{
		Director.Instance.isFreePotGivingTime = true;
		SoundController.Instance.PlaySound(SoundController.Instance.button);
		StartCoroutine(LoadScene("FirstScene"));
	}

    IEnumerator LoadScene(string name)
    {
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadSceneAsync(name);
    }
}
