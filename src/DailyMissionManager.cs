/*
 * Drives the daily mission box. On start it loads saved mission data and makes a new mission when
 * none is saved or the saved date is before today. It then sets the box and back light from the
 * date and reward flags. Each frame Update reloads the data and shows "Touch Me!" with the back
 * light once all three missions are done on the mission day, or otherwise a countdown to midnight.
 * SetNewDailyMission picks targets from the highest cleared level and saves them, and tapping the
 * box opens the popup.
 */
using UnityEngine;

public class DailyMissionManager : MonoBehaviour
{
	/// <summary>
	/// These values are stored as plain ints in secondMissionType, so their order must stay in step
	/// with the Random.Range(0, 3) picks below.
	/// </summary>
	public enum SECOND_MISSION
	{
		SEED,
		BRUSH,
		BG
	}

#pragma warning disable 0649
	public GameObject dailyMissionBox;
#pragma warning restore 0649

	private DailyMissionData data;

#pragma warning disable 0649
	public UILabel remainTimeText;
#pragma warning restore 0649

	System.DateTime missionDate;

	public string remainTime;

#pragma warning disable 0649
	public GameObject backLight;
#pragma warning restore 0649

#pragma warning disable 0649
	public GameObject dailyMissionPopup;
#pragma warning restore 0649

	private void Start()
	{
		if (backLight.activeSelf)
		{
			backLight.SetActive(false);
		}

		data = DataSaver.loadData<DailyMissionData>(ReferenceBook.DAILY_MISSION_DATA);

		if (data == null)
		{
			SetNewDailyMission();
			dailyMissionBox.SetActive(true);

			return;
		}

		missionDate = data.missionDate;

		// A saved date before today starts a fresh mission. A date after today falls to the last
		// branch and hides the box.
		if (data.missionDate.Date < System.DateTime.Now.Date)
		{
			SetNewDailyMission();
			dailyMissionBox.SetActive(true);
		}
		else if (data.missionDate.Date == System.DateTime.Now.Date)
		{
			if (data.isRewardReceived)
			{
				dailyMissionBox.SetActive(false);
			}
			else
			{
				dailyMissionBox.SetActive(true);
				// The back light marks a mission whose three parts are all done but whose reward
				// has not been collected.
				backLight.SetActive(data.isWateringCompleted && data.isSecondMissionComplete && data.isThirdMissionComplete);
			}
		}
		else
		{
			dailyMissionBox.SetActive(false);
		}
	}

	private void Update()
	{
		// Data is reread from storage every frame, so progress saved by other code shows up here
		// without any call into this component.
		data = DataSaver.loadData<DailyMissionData>(ReferenceBook.DAILY_MISSION_DATA);

		if (data == null)
		{
			remainTime = string.Empty;

			return;
		}

		if (!data.isRewardReceived)
		{
			if (data.isWateringCompleted &&
				data.isSecondMissionComplete &&
				data.isThirdMissionComplete)
			{
				if (data.missionDate.Date == System.DateTime.Now.Date)
				{
					remainTimeText.text = "Touch Me!";

					if (!backLight.activeSelf)
					{
						backLight.SetActive(true);
					}
				}
				else
				{
					if (backLight.activeSelf)
						backLight.SetActive(false);
				}
			}
			else if (data.missionDate.Date == System.DateTime.Now.Date)
			{
				// This is the time left until midnight. At 18:30:15 it is 24h minus that, giving
				// 05:29:45.
				var remainTime = (System.TimeSpan.FromHours(24) - System.DateTime.Now.TimeOfDay);
				System.TimeSpan remainTimeSpan = new System.TimeSpan();

				System.TimeSpan.TryParse(remainTime.ToString(), out remainTimeSpan);

				this.remainTime = string.Format("{0:00}:{1:00}:{2:00}", remainTimeSpan.Hours, remainTimeSpan.Minutes, remainTimeSpan.Seconds);
				remainTimeText.text =  this.remainTime;
			}

		}
	}

	private void SetNewDailyMission()
	{
		data = new DailyMissionData();
		missionDate = System.DateTime.Now;

		// When the key is absent, PlayerPrefs returns 0, which lands in the first band.
		var clearedLevelNumber = UnityEngine.PlayerPrefs.GetInt(ReferenceBook.MAX_SOLVED_LEVEL);

		if (0 <= clearedLevelNumber && clearedLevelNumber <= 50)
		{
			data.secondMissionType = (int)SECOND_MISSION.SEED;
			// The integer Random.Range excludes its upper bound, so this gives 1 to 8 seeds. A
			// player with 30 levels cleared gets a third-mission level from 45 to 50.
			data.secondMissionTargetNum = Random.Range(1, 9);
			data.thirdMissionLevelNum = clearedLevelNumber + Random.Range(15, 21);
		}
		else if (51 <= clearedLevelNumber && clearedLevelNumber <= 120)
		{
			data.secondMissionType = Random.Range(0, 3);

			switch (data.secondMissionType)
			{
				case (int)SECOND_MISSION.SEED:
					data.secondMissionTargetNum = Random.Range(8, 14);
					break;
				case (int)SECOND_MISSION.BRUSH:
					data.secondMissionTargetNum = Random.Range(2, 5);
					break;
				case (int)SECOND_MISSION.BG:
					data.secondMissionTargetNum = Random.Range(1, 4);
					break;
				default:
					break;
			}

			data.thirdMissionLevelNum = clearedLevelNumber + Random.Range(15, 26);
		}
		else
		{
			data.secondMissionType = Random.Range(0, 3);

			switch (data.secondMissionType)
			{
				case (int)SECOND_MISSION.SEED:
					data.secondMissionTargetNum = Random.Range(14, ReferenceBook.characterItems.Count);
					break;
				case (int)SECOND_MISSION.BRUSH:
					data.secondMissionTargetNum = Random.Range(2, 5);
					break;
				case (int)SECOND_MISSION.BG:
					data.secondMissionTargetNum = Random.Range(2, 6);
					break;
				default:
					break;
			}

			// Within 25 levels of the end, the target is capped at the last level so it never goes
			// past MAX_LEVEL_NUMBER.
			if (ReferenceBook.MAX_LEVEL_NUMBER - 25 <= clearedLevelNumber && clearedLevelNumber < ReferenceBook.MAX_LEVEL_NUMBER)
			{
				data.thirdMissionLevelNum = ReferenceBook.MAX_LEVEL_NUMBER;
			}
			else if (clearedLevelNumber == ReferenceBook.MAX_LEVEL_NUMBER)
			{
				data.secondMissionType = Random.Range(0, 3);

				switch (data.secondMissionType)
				{
					case (int)SECOND_MISSION.SEED:
						data.secondMissionTargetNum = Random.Range(14, ReferenceBook.characterItems.Count);
						break;
					case (int)SECOND_MISSION.BRUSH:
						data.secondMissionTargetNum = Random.Range(2, 5);
						break;
					case (int)SECOND_MISSION.BG:
						data.secondMissionTargetNum = Random.Range(2, 6);
						break;
					default:
						break;
				}

				// At the maximum level no level is left to reach, so the third mission is stored
				// as -1 and already complete.
				data.thirdMissionLevelNum = -1;
				data.isThirdMissionComplete = true;
			}
			else
			{
				data.thirdMissionLevelNum = clearedLevelNumber + Random.Range(15, 26);
			}
		}

		// The reward is 100 to 150 in steps of 10.
		data.reward = 100 + Random.Range(0, 6) * 10;

		// Saving makes the new mission visible to Update and to the next Start.
		DataSaver.saveData<DailyMissionData>(data, ReferenceBook.DAILY_MISSION_DATA);
	}

	private void SetSecondMissionType()
	{
	}

	public void PushDailyMissionBox()
	{
		dailyMissionPopup.SetActive(true);
	}
}
