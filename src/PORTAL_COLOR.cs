/*
 * Two portal colors, 0 and 1; the written 00 is simply zero.
 */
using UnityEngine;

public enum PORTAL_COLOR
{
    COLOR_1 = 00,
    COLOR_2
}
