using UnityEngine;

/// <summary>
/// Serializable description of one obstacle, including optional rotation and back-and-forth
/// movement.
/// </summary>
[System.Serializable]
public class ObstacleData 
{
    public string id;
    public int type;
    public int switchNum;
    public Vector2 position;
    public Quaternion rotation;
    public Vector2 scale;
    public RotateDirection rotateDirection;
    public float rotatingSpeed; //회전 속도
    public bool isNotFixed; // true이면 날라다님

    public bool isMoving; // true이면 이동 기믹
    public Vector3 endPosition;
    /// <summary>
    /// Seconds for one leg of the move; the return leg takes the same time.
    /// </summary>
    public float movingTime = 2.0f; // 끝까지 이동하는데 걸리는 시간
    public float midStopTime;

    public GrassData[] grassChildren; // GrassData 배열을 ObstacleData 클래스의 필드로 정의
}
