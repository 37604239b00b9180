/*
 * When isMoving is set, Start sends the object back and forth between startingPosition and
 * endPosition with DOTween, pausing midStopTime at each end, and repeats this for as long as the
 * tween lives; myType and mySwitchNum are only stored here.
 */
using UnityEngine;
using DG.Tweening;

public class ObstacleManager : MonoBehaviour
{
    [Header("움직이는 장애물 설정")]
    public bool isMoving = false;
    [HideInInspector]
    public Vector3 startingPosition;
    public Vector3 endPosition;
    public float midStopTime;

    public OBSTACLE_VISIBILITY myType;
    public float movingTime = 2.0f; // 끝까지 이동하는데 걸리는 시간
    public OBSTACLE_SWITCHNUM mySwitchNum = OBSTACLE_SWITCHNUM.NONE;

    void Start()
    {
        if (isMoving)
        {
            // Snapping to the start first makes the first leg begin at startingPosition, whatever
            // the object's scene position was.
            transform.position = startingPosition;
            
            // One loop lasts 2 * movingTime + 2 * midStopTime, so with movingTime 2 and
            // midStopTime 0 it takes 4 seconds; SetLoops(-1) repeats it without end.
            Sequence s = DOTween.Sequence();
            s.Append(transform.DOMove(endPosition, movingTime))
            .AppendInterval(midStopTime)
            .Append(transform.DOMove(startingPosition, movingTime))
            .AppendInterval(midStopTime)
            .SetLoops(-1)
            .Play();
        }
    }    
}
