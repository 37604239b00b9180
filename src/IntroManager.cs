/*
 * Controls the intro fade screen. It is shown on Start unless the game has already begun. Fadeout
 * waits briefly, fades the sprite's alpha to zero over one second, hides the screen, and then
 * turns off this camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WellaZo;
using UnityEngine.SceneManagement;
using PriveLio;


public class IntroManager : MonoBehaviour
{
    public GameObject fadeScreen;

    /// <summary>
    /// Static instance set in Awake, so Instance is null until then.
    /// </summary>
    static IntroManager ins;
    public Camera ourCamera;

    public static IntroManager Instance
    {
        get
        {
            return ins;
        }

        set
        {
            ins = value;
        }
    }

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        if (!Director.isGameStarted)
        {
            fadeScreen.gameObject.SetActive(true);
        }
    }

    public void Fadeout()
    {
        Debug.Log(" FADEOUT ");
        StartCoroutine(CoFadeout());
    }

    IEnumerator CoFadeout()
    {

        
        float counter = 0;
        float duration = 1;
        // The colour is captured once, so only alpha changes during the fade.
        var spriteColor = fadeScreen.GetComponent<SpriteRenderer>().color;

        yield return new WaitForSeconds(0.5f);

        while (counter < duration)
        {
            counter += Time.deltaTime;

            // Alpha goes from 1 to 0 over one second, so the screen fades out before it is turned
            // off.
            float alpha = Mathf.Lerp(1,0, (counter / duration));

            Debug.Log(alpha);

            fadeScreen.GetComponent<SpriteRenderer>().color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, alpha);

            alpha += Time.deltaTime * 3;
            yield return null;
        }


        // The screen is hidden, and the camera is turned off 0.2 s later.
        fadeScreen.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        ourCamera.gameObject.SetActive(false);
    }
}
