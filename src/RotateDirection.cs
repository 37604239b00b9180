/*
 * Right or Left rotation; Right is 0, so it is the value of an unset field.
 */
using System;

[Serializable]
public enum RotateDirection
{
    Right,
    Left
}
