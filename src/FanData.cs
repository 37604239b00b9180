/*
 * Serializable flat record of one fan: its transform, its direction as an int, fan and spin
 * speeds, particle settings, and the effect area's offset and scale.
 */
using System;
using UnityEngine;

[Serializable]
public class FanData
{
    public Vector2 position;
    public Quaternion rotation;
    public Vector3 scale;
    public int direction;
    public float fanSpeed;
    public float fanSpinSpeed;
    public float effectStartSpeed;
    public float effectStartLifeTime;
    public float effectEmissionRateOverTime;
    public Vector2 effectAreaLocalPosition;
    public Vector2 effectAreaScale;
}
