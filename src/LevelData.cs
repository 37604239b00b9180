/*
 * Serializable description of one level: its number, the seed and avocado positions and facing,
 * three star positions, the hint, and lists of obstacle, fan, portal and grass data. The lists
 * start empty rather than null, so a new level with none of an element iterates zero entries.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using UnityEngine.UI;

using WellaZo;

[System.Serializable]
public class LevelData
{
	public int levelNumber;
	public Vector2 seedPosition;
	public Vector2 avocadoPosition;
	public bool avocadoSeeingLeft;

	public Vector2 star_A_Position;
	public Vector2 star_B_Position;
	public Vector2 star_C_Position;
	
	public HintData hintData;

    public List<ObstacleData> listObstacleData = new List<ObstacleData>();
	//needed to list obstacles in the levelData



	public List<FanData> fanData = new List<FanData>();
	public List<PortalData> portalData = new List<PortalData>();
	public List<GrassData> grassData = new List<GrassData>();
}
