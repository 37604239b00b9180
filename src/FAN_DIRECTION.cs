/*
 * Four fan directions, numbered 0 to 3 starting from TO_UP.
 */
using UnityEngine;

public enum FAN_DIRECTION : int
{
    TO_UP = 0,
    TO_BOTTOM,
    TO_LEFT,
    TO_RIGHT
}
