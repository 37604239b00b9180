/*
 * Shows the Portuguese tilt note when the device language is Portuguese, and the English note for
 * every other language.
 */
using UnityEngine;
using PriveLio;

public class TiltNotification : MonoBehaviour
{
	public GameObject eng_Note;
	public GameObject por_Note;

	void Awake()
	{
		if (Application.systemLanguage == SystemLanguage.Portuguese)
		{
			por_Note.SetActive(true);
		}
		else
		{
			eng_Note.SetActive(true);
		}
	}
}
