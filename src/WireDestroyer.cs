/*
 * On the first collision with a "Seed"-tagged object, destroys the GameObject of every active
 * WireController in the scene, then flattens its own height to zero over half a second and
 * destroys itself. isScaled makes later hits do nothing.
 */
using UnityEngine;
using System.Collections;
using WellaZo;

public class WireDestroyer : MonoBehaviour
{
    bool isScaled = false;

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Seed"))
        {
            if (!isScaled)
            {
                isScaled = true;
                // FindObjectsOfType returns only active objects, so wires on inactive objects
                // survive.
                WireController[] wires = GameObject.FindObjectsOfType<WireController>();
                foreach (WireController wire in wires)
                {
                    Destroy(wire.gameObject);
                }
                StartCoroutine(ScaleDown());
            }
        }
    }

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
            // t grows by the frame time, so the loop runs about 0.5 s whatever the frame rate.
            t += Time.deltaTime;
            // t/duration = value inbetween 0~1
            float fraction = t / 0.5f;
            // Lerp clamps its fraction to 1, so an overshoot on the last frame, for example t =
            // 0.51 giving 1.02, still ends at height 0.
            transform.localScale = Vector2.Lerp(startScale, endScale, fraction);
            yield return null;
        }
        Destroy(this.gameObject);
    }
}
