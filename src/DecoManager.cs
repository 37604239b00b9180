using UnityEngine;

/// <summary>
/// Ground decoration. decoration_type is the pattern number N of its prefab Decoration/Deco_N.
/// </summary>
public class DecoManager : MonoBehaviour
{
	public int decoration_type;
}
