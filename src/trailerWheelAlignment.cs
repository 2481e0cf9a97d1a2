/*
 * On each physics step, keeps a trailer wheel mesh matched to its collider's rotation, steer angle
 * and accumulated spin.
 */
using UnityEngine;
using System;

[Serializable]
public class trailerWheelAlignment : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;

	private float RotationValue;

	private int wheelRotation;

	public virtual void FixedUpdate()
	{
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, wheelRotation);
		// rpm * 6 gives degrees per second; multiplied by the frame time, it advances the roll
		// angle.
		RotationValue += CorrespondingCollider.rpm * 6f * Time.deltaTime;
	}
}
