/*
 * Sets the background sprite and its effects, and keeps clouds drifting across cloudy backgrounds.
 * The LevelEditor scene uses the inspector's bg; other scenes overwrite bg with the free-trial
 * background index or the saved choice. For SKY, PURPLE_SKY and SUDDEN_SHOWER, Start spawns one
 * cloud from the matching prefab set at x 0 and tweens it to x 19. Update relies on that mainCloud
 * to chain further clouds.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.SceneManagement;

public class SkyDecorationManager : MonoBehaviour 
{
	public GameObject[] defaultClouds;
	public GameObject[] purpleClouds;
	public GameObject[] grayClouds;
	public BG_NAME bg;

	public GameObject defalutSkyLightEffect;

	[Header ("이펙트 부분")]

	public GameObject leaf_effect;
	public GameObject star_effect;
	public GameObject meteor_effect;
	public GameObject wind_effect;
	public GameObject galaxy_sub_img;
	public GameObject evening_effect;
	public GameObject sudden_shower_effect;

	[Space]

	GameObject mainCloud;
	float cloudMovingSpeed;

	void Start () 
	{
		if (SceneManager.GetActiveScene().name == "LevelEditor")
		{
			// The sprite path is "BG/" plus the lower-cased enum name; Resources.Load gives null
			// when no such asset exists.
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("BG/" + bg.ToString().ToLower());
		}
		else
		{
			int index = 0;
			if(Director.currentFreeType == Director.FREE_TRY_TYPE.BG)
			{
				index = Director.Instance.freeTrialItemIndex;
			}else
			{
				index = PlayerPrefs.GetInt(ReferenceBook.USING_BG, 0);
			}
			// The stored int is cast straight to BG_NAME, so stored values follow the enum order.
			bg = (BG_NAME)index;
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("BG/" + ((BG_NAME)index).ToString().ToLower());
		}

		if (bg == BG_NAME.SKY)
		{
			defalutSkyLightEffect.SetActive (true);

			// The float Range includes both ends, and the value is the first cloud's tween
			// duration in seconds; later clouds use twice it.
			cloudMovingSpeed = UnityEngine.Random.Range (90f, 120f);

			// The int Range excludes its upper bound, so any index of the array can come up; an
			// empty array throws on indexing.
			int randomNum = UnityEngine.Random .Range (0, defaultClouds.Length);
			GameObject cloud = Instantiate(defaultClouds [randomNum],new Vector3(0f, 0f, 10f),Quaternion.identity,this.gameObject.transform);


			mainCloud = cloud;
			cloud.transform.DOLocalMoveX (19f, cloudMovingSpeed).OnComplete (() => {
				Destroy(cloud.gameObject);

			});


			leaf_effect.SetActive (true);
			wind_effect.SetActive (true);
		}
		else if (bg == BG_NAME.PURPLE_SKY)
		{
			cloudMovingSpeed = UnityEngine.Random.Range (90f, 120f);

			int randomNum = UnityEngine.Random .Range (0, purpleClouds.Length);
			GameObject cloud = Instantiate(purpleClouds [randomNum],new Vector3(0f, 0f, 10f),Quaternion.identity,this.gameObject.transform);

			mainCloud = cloud;
			cloud.transform.DOLocalMoveX (19f, cloudMovingSpeed).OnComplete (() => {
				Destroy(cloud.gameObject);

			});

			wind_effect.SetActive (true);
		}
		else if (bg == BG_NAME.NIGHT)
		{
			defalutSkyLightEffect.SetActive (false);
			star_effect.SetActive (true);
			meteor_effect.SetActive (true);
		}
		else if (bg == BG_NAME.GALAXY)
		{
			galaxy_sub_img.SetActive (true);
		}
		else if (bg == BG_NAME.SUDDEN_SHOWER)
		{
			// Sudden-shower clouds draw from a shorter 60 to 90 second range, so they cross
			// faster.
			cloudMovingSpeed = UnityEngine.Random.Range (60f, 90f);

			int randomNum = UnityEngine.Random .Range (0, grayClouds.Length);
			GameObject cloud = Instantiate(grayClouds [randomNum],new Vector3(0f, 0f, 10f),Quaternion.identity,this.gameObject.transform);

			mainCloud = cloud;
			cloud.transform.DOLocalMoveX (19f, cloudMovingSpeed).OnComplete (() => {
				Destroy(cloud.gameObject);
			});



			sudden_shower_effect.SetActive (true);
		}
		else if (bg == BG_NAME.EVENING_GLOW)
		{
			 evening_effect.SetActive (true);
		}
		
	}

	void Update ()
	{
		// Once the current cloud passes local x 2, a new one spawns at -19 and replaces mainCloud,
		// so each cloud spawns exactly one successor. The new cloud covers 38 units in twice the
		// duration, which matches the first cloud's 19 units: with a duration of 100, both average
		// 0.19 units per second.
		if (bg == BG_NAME.SKY)
		{
			if (mainCloud.transform.localPosition.x > 2f)
			{
				int randomNum = UnityEngine.Random.Range(0, defaultClouds.Length);
				GameObject cloud = Instantiate(defaultClouds[randomNum], new Vector3(-19f, 0f, 10f), Quaternion.identity, this.gameObject.transform);


				mainCloud = cloud;
				cloud.transform.DOLocalMoveX (19f, cloudMovingSpeed * 2f).OnComplete (() =>
				{ 
					Destroy(cloud.gameObject);

				});
				
			}
		}
		else if (bg == BG_NAME.PURPLE_SKY)
		{
			if (mainCloud.transform.localPosition.x > 2f)
			{
				int randomNum = UnityEngine.Random.Range(0, purpleClouds.Length);
				GameObject cloud = Instantiate(purpleClouds[randomNum], new Vector3(-19f, 0f, 10f), Quaternion.identity, this.gameObject.transform);

				mainCloud = cloud;
				cloud.transform.DOLocalMoveX (19f, cloudMovingSpeed * 2f).OnComplete (() => { 
					Destroy(cloud.gameObject);

				});
				
			}
		}
		else if (bg == BG_NAME.SUDDEN_SHOWER)
		{
			if (mainCloud.transform.localPosition.x > 2f)
			{
				int randomNum = UnityEngine.Random.Range (0, grayClouds.Length);
				GameObject cloud = Instantiate(grayClouds [randomNum],new Vector3(-19f, 0f, 10f),Quaternion.identity,this.gameObject.transform);

				mainCloud = cloud;
				cloud.transform.DOLocalMoveX (19f, cloudMovingSpeed * 2f).OnComplete (() => { 
					Destroy(cloud.gameObject);

				});
				
			}

		}

	}
}
