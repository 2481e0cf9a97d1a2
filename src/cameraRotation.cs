/*
 * Keeps the camera orbiting target, turned by touch drags that miss both UI elements and the
 * steering wheel area. Pitch is clamped to yMinLimit..yMaxLimit and distance is kept between min
 * and max. Start takes the initial angles from the scene rotation. controlScript destroys this
 * component to freeze the view when a level ends.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

[AddComponentMenu("Camera-Control/Mouse Orbit")]
[Serializable]
public class cameraRotation : MonoBehaviour
{
	public Transform target;

	public float distance = 6f;

	public float xSpeed = 20f;

	public float ySpeed = 20f;

	public int yMinLimit = 30;

	public int yMaxLimit = 90;

	private float x;

	private float y;

	public int min = 6;

	public int max = 8;

	private int xsign = 1;

	public TouchSteering steeringWheel;

	private Touch mobileTouch;

	public virtual void Start()
	{
		Vector3 vector = transform.eulerAngles;
		x = vector.y;
		y = vector.x;
		Quaternion quaternion = Quaternion.Euler(y, x, 0f);
		Vector3 vector2 = quaternion * new Vector3(0f, 0f, -distance) + target.position;
		transform.rotation = quaternion;
		transform.position = vector2;
	}

	public virtual void Update()
	{
		Vector3 vector = transform.TransformDirection(Vector3.up);
		Vector3 vector2 = target.transform.TransformDirection(Vector3.up);
		// A negative dot product means the camera's up points away from the target's up; flipping
		// xsign keeps horizontal drags turning the intended way.
		if (Vector3.Dot(vector, vector2) < 0f)
		{
			xsign = -1;
		}
		else
		{
			xsign = 1;
		}
		Touch[] array = Input.touches;
		for (int i = 0; i < array.Length; i++)
		{
			mobileTouch = array[i];
			if (mobileTouch.phase == TouchPhase.Moved)
			{
				// Drags are ignored unless timeScale is 1, which freezes orbiting during pause and
				// result screens.
				if (!guiHit() && Time.timeScale == 1f)
				{
					Vector2 delta = FixedTouchDelta(array[i]);
					// With the default speed 20, each drag pixel is worth 0.4 degrees; yaw is
					// unlimited, while pitch is clamped right after.
					x += xsign * delta.x * xSpeed * 0.02f;
					y -= delta.y * ySpeed * 0.02f;
					y = Mathf.Clamp(y, yMinLimit, yMaxLimit);
					Quaternion quaternion = Quaternion.Euler(y, x, 0f);
					Vector3 vector4 = quaternion * new Vector3(0f, 0f, -distance) + target.position;
					transform.rotation = quaternion;
					transform.position = vector4;
				}
			}
		}
		// Steep views (above 60 degrees) pull the camera back 0.1 per frame and flatter ones bring
		// it in; the new distance only applies on the next drag.
		if (y > 60f)
		{
			distance += 0.1f;
		}
		else
		{
			distance -= 0.1f;
		}
		distance = Mathf.Clamp(distance, min, max);
	}

	public virtual Vector2 FixedTouchDelta(Touch aTouch)
	{
		// The ratio of frame time to touch time evens out drag speed across frame rates; invalid
		// or zero ratios fall back to 1.
		float num = Time.deltaTime / aTouch.deltaTime;
		if (num == 0f || float.IsNaN(num) || float.IsInfinity(num))
		{
			num = 1f;
		}
		return aTouch.deltaPosition * num;
	}

	public virtual bool guiHit()
	{
		// This depends on mobileTouch already holding the touch being tested.
		return EventSystem.current.IsPointerOverGameObject(mobileTouch.fingerId) || steeringWheel.checkTouch(mobileTouch.position);
	}
}
