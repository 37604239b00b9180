/*
 * Each frame the portal spins and checks whether GameManager.Instance.seed lies strictly inside
 * the sprite bounds cached at Start; if so, Teleporting shrinks the seed into this portal, moves
 * it onto myPair, regrows it and restores its physics. While that runs,
 * BallController.isTeleporting stops every portal from taking the seed, and working = false on the
 * pair keeps the pair from sending it straight back. justMovedBall keeps this portal from taking
 * the same seed again for one second.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using WellaZo;

public class PortalController : MonoBehaviour
{
    public PORTAL_COLOR myColor;
    public int myNumber = 1;
    [HideInInspector]
    public GameObject myPair;

    public SpriteRenderer thisSprite;
    GameObject justMovedBall;
    public bool working = true;

    float maxX;
    float maxY;
    float minX;
    float minY;

    void Start()
    {
        // Bounds are read once, so the portal must not be moved or resized after Start or the hit
        // box will no longer match the sprite.
        maxX = thisSprite.bounds.max.x;
        maxY = thisSprite.bounds.max.y;

        minX = thisSprite.bounds.min.x;
        minY = thisSprite.bounds.min.y;
    }

    void Update()
    {
        // Spins at 150 degrees per second clockwise around z, and keeps spinning even while
        // working is false.
        transform.Rotate(0, 0, -50 * Time.deltaTime * 3);
        if (!working)
            return;

        GameObject ball = GameManager.Instance.seed;
        if (!ball) return;
        
        if (ball.GetComponent<BallController>().isTeleporting)
            return;

        if (justMovedBall == ball)
            return;

        // All four comparisons are strict, so a seed exactly on an edge does not count as inside.
        if (minX >= ball.transform.position.x)
            return;

        if (ball.transform.position.x >= maxX)
            return;

        if (minY >= ball.transform.position.y)
            return;

        if (ball.transform.position.y >= maxY)
            return;

        // Set before the coroutines start so that on the next frame this and every other portal
        // returns early for this seed.
        ball.GetComponent<BallController>().isTeleporting = true;

        justMovedBall = ball;
        StartCoroutine(Teleporting(ball));
        StartCoroutine(SetPortalBallFlag(ball));        
    }

    IEnumerator SetPortalBallFlag(GameObject ball)
    {
        yield return new WaitForSeconds(1.0f);

        // Clears the guard only if it still holds this seed, so a newer seed recorded meanwhile is
        // not forgotten.
        if (justMovedBall == ball)
            justMovedBall = null;
    }

    IEnumerator Teleporting(GameObject seed)
    {
        SoundController.Instance.PlaySound(SoundController.Instance.portal_in);

        float scaleChangingTime = 0.5f;

        Vector3 originScale = seed.transform.localScale;
        // The gravity is saved so the coroutine can put it back after the move; the seed is
        // kinematic with gravity 0 while it is moving.
        float originGravity = seed.GetComponent<Rigidbody2D>().gravityScale;

        seed.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        seed.GetComponent<Rigidbody2D>().gravityScale = 0;
        
        seed.transform.DOScale(Vector3.zero, scaleChangingTime).SetEase(Ease.InCirc);
        seed.transform.DOMove(this.gameObject.transform.position, scaleChangingTime).SetEase(Ease.InCirc);

        yield return new WaitForSeconds(scaleChangingTime + 0.3f);

        SoundController.Instance.PlaySound(SoundController.Instance.portal_out);
        // The pair is switched off before the seed lands on it, or its own Update would teleport
        // the seed back. Timeline from the start: arrival at 0.8 s, regrown at 1.15 s,
        // isTeleporting cleared at 1.3 s, pair working again at 2.15 s.
        myPair.GetComponent<PortalController>().working = false;

        seed.transform.position = myPair.transform.position;
        seed.transform.DOScale(originScale, scaleChangingTime * 0.7f).SetEase(Ease.OutElastic);

        yield return new WaitForSeconds(scaleChangingTime * 0.7f);

        seed.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        seed.GetComponent<Rigidbody2D>().gravityScale = originGravity;

        yield return new WaitForSeconds(0.15f);

        seed.GetComponent<BallController>().isTeleporting = false;

        yield return new WaitForSeconds(0.85f);

        myPair.GetComponent<PortalController>().working = true;
    }
}
