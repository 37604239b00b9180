/*
 * Spins the fan object about its Z axis at -50 degrees per second times fanSpinSpeed, and holds
 * the direction and windStrength that FanEffecter applies.
 */
using UnityEngine;

public class FanController : MonoBehaviour {
	public FAN_DIRECTION myDirection = FAN_DIRECTION.TO_RIGHT;
	public float windStrength;
	public SpriteRenderer effectArea;
	public ParticleSystem windEffect;
	public float fanSpinSpeed;
	public GameObject fan;

	float maxX, maxY, minX, minY;

	void Update()
	{
		fan.transform.Rotate(0,0,-50*Time.deltaTime*fanSpinSpeed);
	}
}
