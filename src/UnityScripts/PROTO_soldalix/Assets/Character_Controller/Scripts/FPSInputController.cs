/*
 * Each frame, turns the input axes into a movement direction and a jump flag for the
 * CharacterMotor on the same object.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CharacterMotor))]
[AddComponentMenu("Character/FPS Input Controller")]
[Serializable]
public class FPSInputController : MonoBehaviour
{
	private CharacterMotor motor;

	public virtual void Awake()
	{
		motor = GetComponent<CharacterMotor>();
	}

	public virtual void Update()
	{
		Vector3 directionVector = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
		if (directionVector != Vector3.zero)
		{
			float directionLength = directionVector.magnitude;
			// Normalizes the direction, then rescales it by its capped, squared length. An input
			// of length 0.5 becomes 0.25, which softens small stick moves, and diagonals are
			// capped at 1.
			directionVector /= directionLength;
			directionLength = Mathf.Min(1f, directionLength);
			directionLength *= directionLength;
			directionVector *= directionLength;
		}
		// Rotating by the object's facing makes forward input move the object the way it faces.
		motor.inputMoveDirection = transform.rotation * directionVector;
		motor.inputJump = Input.GetButton("Jump");
	}
}
