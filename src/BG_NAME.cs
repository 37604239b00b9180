/*
 * Names the background themes, numbered from 0 for SKY to 5 for GALAXY.
 */
using UnityEngine;

public enum BG_NAME : int
{
    SKY = 0,
    PURPLE_SKY,
    SUDDEN_SHOWER,
    EVENING_GLOW,
    NIGHT,
    GALAXY
}
