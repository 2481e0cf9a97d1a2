/*
 * Turns a finger's circular drag into steering. A touch that begins within radius of the wheel is
 * captured by its fingerId, and its change in angle about the wheel is summed into wheelAngle,
 * clamped to ±maximumAngle. Once released, the wheel returns to zero at releaseSpeed degrees per
 * second. normalizedTurn gives the result in -1..1.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchSteering : MonoBehaviour
{
	public float radius = 100f;

	public float maximumAngle = 200f;

	public float releaseSpeed = 300f;

	public float normalizedTurn;

	private float wheelAngle;

	private float touchAngle;

	private int fingerId = -1;

	public virtual bool checkTouch(Vector2 position)
	{
		float x = position.x - transform.position.x;
		float y = position.y - transform.position.y;
		return x * x + y * y <= radius * radius;
	}

	public virtual void Update()
	{
		bool held = false;
		Touch[] array = Input.touches;
		for (int i = 0; i < array.Length; i++)
		{
			if (fingerId < 0 && array[i].phase == TouchPhase.Began && checkTouch(array[i].position))
			{
				fingerId = array[i].fingerId;
				touchAngle = angleOf(array[i].position);
			}
			if (array[i].fingerId == fingerId && array[i].phase != TouchPhase.Ended && array[i].phase != TouchPhase.Canceled)
			{
				held = true;
				float angle = angleOf(array[i].position);
				// DeltaAngle keeps a step across the ±180 seam small: touchAngle 170 to angle -170
				// adds -20, not 340. Clockwise drags raise wheelAngle.
				wheelAngle = Mathf.Clamp(wheelAngle + Mathf.DeltaAngle(angle, touchAngle), -maximumAngle, maximumAngle);
				touchAngle = angle;
			}
		}
		if (!held)
		{
			fingerId = -1;
			wheelAngle = Mathf.MoveTowards(wheelAngle, 0f, releaseSpeed * Time.deltaTime);
		}
		normalizedTurn = wheelAngle / maximumAngle;
		transform.rotation = Quaternion.Euler(0f, 0f, -wheelAngle);
	}

	private float angleOf(Vector2 position)
	{
		return Mathf.Atan2(position.y - transform.position.y, position.x - transform.position.x) * Mathf.Rad2Deg;
	}
}
