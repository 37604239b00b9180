/*
 * Stores an inspector-set integer id and an isDeadObstacle flag on its GameObject.
 */
using UnityEngine;

public class ObstacleId : MonoBehaviour
{
    [Header("Do not modify these value")]
    public int id;
    public bool isDeadObstacle;
}
