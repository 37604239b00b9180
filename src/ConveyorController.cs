using UnityEngine;

/// <summary>
/// Turns the conveyor rotateSpeed degrees a second, clockwise for Right.
/// </summary>
public class ConveyorController : MonoBehaviour
{
	public RotateDirection rotateDirection;
	public float rotateSpeed;

	void Update()
	{
		float angle = rotateSpeed * Time.deltaTime;
		// A negative z angle turns clockwise.
		transform.Rotate(0, 0, rotateDirection == RotateDirection.Right ? -angle : angle);
	}
}
