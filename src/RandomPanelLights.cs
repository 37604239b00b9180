/*
 * Blinks a panel light by swapping its UISprite between two sprite names once a second while the
 * object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class randomPanelLights : MonoBehaviour
{
    void OnEnable()
    {
        // Started by name because StopCoroutine with a string only stops coroutines started with
        // that same string.
        StartCoroutine("ChangeLightColor");
    }

    void OnDisable()
    {
        StopCoroutine("ChangeLightColor");
    }

    IEnumerator ChangeLightColor()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            if (gameObject.GetComponent<UISprite>().spriteName == "bulb_1")
            {
                gameObject.GetComponent<UISprite>().spriteName = "bulb_2";
            }
            else
            {
                gameObject.GetComponent<UISprite>().spriteName = "bulb_1";
            }
        }
    }
}
