/*
 * Fades the object's SpriteRenderer alpha between 0 and 1 over a given time in a coroutine, then
 * runs an optional callback; a fade out also deactivates the object.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen cover that fades its SpriteRenderer in or out and calls back at the end.
/// </summary>
public class FadeController : MonoBehaviour
{
    public void FadeIn(float duration, Action onComplete = null)
    {
        gameObject.SetActive(true);
        // Starting a new fade cancels one still running, whose callback then never runs.
        StopAllCoroutines();
        StartCoroutine(Fade(0f, 1f, duration, false, onComplete));
    }

    public void FadeOut(float duration, Action onComplete = null)
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Fade(1f, 0f, duration, true, onComplete));
    }

    IEnumerator Fade(float from, float to, float duration, bool hideAtEnd, Action onComplete)
    {
        SpriteRenderer cover = GetComponent<SpriteRenderer>();
        Color color = cover.color;
        float elapsedTime = 0f;

        while (elapsedTime < duration)
        {
            // Alpha follows elapsed time linearly, e.g. FadeIn(0.5) at 0.25 s gives 0.5; a
            // duration of 0 or less skips the loop and sets the end value at once.
            color.a = Mathf.Lerp(from, to, elapsedTime / duration);
            cover.color = color;

            yield return null;
            elapsedTime += Time.deltaTime;
        }

        color.a = to;
        cover.color = color;

        if (hideAtEnd)
            gameObject.SetActive(false);

        if (onComplete != null)
            onComplete();
    }
}
