/*
 * Awake registers this component as the static instance and copies its inspector gravity flag into
 * GameManager's static setting for the loaded level scene.
 */
using UnityEngine;

public class LevelSceneGravityChecker : MonoBehaviour {
	public bool isReverseGravity;
	private static LevelSceneGravityChecker ins;
	public static LevelSceneGravityChecker Ins
	{
		get{ return ins;}
	}

	void Awake (){
		ins = this;
		GameManager.isReverseGravity = isReverseGravity;
	}
	
	// Use this for initialization
	void Start () {
	
	}
}
