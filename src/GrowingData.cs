/*
 * Plain state record for one growing pot; the parameterless constructor leaves it idle with start
 * time "NONE", while the bool constructor starts growing and stamps the current local time.
 */
using UnityEngine;

public class GrowingData
{
	public bool isGrowing = false;
	public bool isGoldPot = false;

	public int growingLevel = 0;
	public int lastWateringLevel = 0;

	public int adWatchingTimes = 0;
	public int havingWater = 0;

	public string growingStartTime = "NONE";

	public GrowingData() { }

	public GrowingData(bool _isGoldPot)
	{
		isGrowing = true;
		isGoldPot = _isGoldPot; 
		growingStartTime = System.DateTime.Now.ToString();
	}

}
