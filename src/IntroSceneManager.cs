/*
 * After three seconds, calls the fader's FadeIn with a callback that loads FirstScene
 * asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using PriveLio;
using WellaZo;
using UnityEngine;
using UnityEngine.SceneManagement;


public class IntroSceneManager : MonoBehaviour
{
    public FadeController fader;

    void Start()
    {
        StartCoroutine(Activate());
    }

    IEnumerator Activate()
    {
        yield return new WaitForSeconds(3f);
        fader.FadeIn(0.3f, () =>
        {
            SceneManager.LoadSceneAsync("FirstScene");
        });
    }
}
