using UnityEngine;
using System.Collections;
using DG.Tweening;
using WellaZo;

/// <summary>
/// Flattens itself away on the first "Ball" collision; the flag stops it from starting again.
/// </summary>
public class LanturnSwitch : MonoBehaviour
{
    public OBSTACLE_SWITCHNUM myNum;

    bool isScaled = false;

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Ball"))
        {
            if (!isScaled)
            {
                isScaled = true;
                StartCoroutine(ScaleDown());
            }
        }
    }

    /// <summary>
    /// Flattens the object to zero height over 0.5 s, keeping its width, then destroys it.
    /// </summary>
    IEnumerator ScaleDown()
    {
        // store current scale as start
        Vector2 startScale = transform.localScale;
        // final scale is flattened to zero height
        Vector2 endScale = new Vector2(startScale.x, 0);
        float t = 0;
        // until 0.5 sec have passed
        while (t < 0.5f)
        {
            t += Time.deltaTime;
            // t/duration = value inbetween 0~1
            float fraction = t / 0.5f;
            transform.localScale = Vector2.Lerp(startScale, endScale, fraction);
            yield return null;
        }
        // Runs after the last frame, where fraction may exceed 1; Lerp clamps it, so the scale
        // ends at zero height.
        Destroy(this.gameObject);
    }
}
