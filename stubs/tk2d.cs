// Stand-in for the 2D Toolkit (tk2d) sprite and UI kit: the two components the game's code names.
// The game only declares fields and callback parameters of these types, so they carry no members.
using UnityEngine;

/// <summary>A tk2d sprite renderer.</summary>
public class tk2dSprite : MonoBehaviour
{
}

/// <summary>A tk2d paged scroll area, handed to IScrollPage / IScrollLevel callbacks.</summary>
public class tk2dUIScrollPage : MonoBehaviour
{
}
