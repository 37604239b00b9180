/*
 * Settings panel buttons that forward to the shared sound controller's SFX and music toggles and
 * to the feedback sender.
 */
using UnityEngine;

public class SettingPanelHandler : MonoBehaviour 
{
	public GameObject loadingPanel;

	public void ToggleSFX()
	{
		WellaZo.SoundController.Instance.ToggleSFX();
	}

	public void ToggleMusic()
	{
		WellaZo.SoundController.Instance.ToggleMusic();
	}

	public void SendFeedBackBtn()
	{
		SeltaVex.Share.SendFeedback();
	}
}
