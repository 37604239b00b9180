/*
 * Chooses between level editing and gameplay; LevelEditorMode is 0 and the default.
 */
using UnityEngine;

public enum Mode
{
	LevelEditorMode,
	
	GameplayMode
}
