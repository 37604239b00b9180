/*
 * Movement directions, with NONE as 0 and RANDOM as the last value, 5.
 */
using UnityEngine;

public enum DIRECTION : int
{
    NONE = 0,
    UP,
    DOWN,
    LEFT,
    RIGHT,
    RANDOM,
}
