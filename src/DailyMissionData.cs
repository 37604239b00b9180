using UnityEngine;

/// <summary>
/// One day's missions: watering, the second mission (type and target) and the level mission, with
/// their completion flags and the coin reward.
/// </summary>
[System.Serializable]
public class DailyMissionData
{
	public System.DateTime missionDate;

	public bool isWateringCompleted;
	public bool isSecondMissionComplete;
	public bool isThirdMissionComplete;
	public bool isRewardReceived;

	public int secondMissionType;
	public int secondMissionTargetNum;
	public int thirdMissionLevelNum;

	public int reward;

	public DailyMissionData()
	{
		missionDate = System.DateTime.Now;
	}
}
