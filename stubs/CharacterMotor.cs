// Stand-in for Unity's Standard Assets CharacterMotor: walks along inputMoveDirection, jumps on inputJump and falls back to where it started.
using System;
using UnityEngine;

[Serializable]
public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection;

	public bool inputJump;

	public float walkSpeed = 6f;

	public float jumpSpeed = 8f;

	public float gravity = 20f;

	private float groundHeight;

	private float verticalSpeed;

	private bool grounded = true;

	public virtual void Start()
	{
		groundHeight = transform.position.y;
	}

	public virtual void Update()
	{
		Vector3 position = transform.position + inputMoveDirection * (walkSpeed * Time.deltaTime);
		if (grounded && inputJump)
		{
			grounded = false;
			verticalSpeed = jumpSpeed;
		}
		if (!grounded)
		{
			verticalSpeed -= gravity * Time.deltaTime;
			position.y += verticalSpeed * Time.deltaTime;
			// Ground is the start height; the real motor collides through CharacterController.
			if (position.y <= groundHeight)
			{
				position.y = groundHeight;
				grounded = true;
			}
		}
		transform.position = position;
	}
}
