using UnityEngine;

/// <summary>
/// The numbers follow declaration order, from BASIC at 0 up to GOLD at 3.
/// </summary>
public enum SEED_LEVEL
{
    BASIC = 0,      // 씨앗
    BLONZE,         // 새싹
    SILVER,         // 꽃
    GOLD         // 열매
}
