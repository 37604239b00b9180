/*
 * Bit flags for tile flipping and 90-degree rotation in bits 24 to 26; they combine with each
 * other and leave the low 24 bits clear.
 */
using UnityEngine;

[System.Flags]
public enum tk2dTileFlags : int
{
    None = 0,
    FlipX       = 0x01000000,
    FlipY       = 0x02000000,
    Rot90       = 0x04000000,
}
