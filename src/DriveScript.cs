/*
 * Drives a wheeled truck each frame from inputs that other components write into its fields:
 * Update sets sideways grip by whether the front wheels are steered, scales drag with speed,
 * derives engine RPM from the front wheels, lets ShiftGears pick a gear, then applies front-wheel
 * torque and steering. Steering is copied onto the trailer wheel colliders once
 * GameVars.trailerAttached is set. controlScript writes gasInput and forward from the pedal and
 * transmission buttons. Start clears the trailer flag, so trailer steering stays off until
 * something sets it again.
 */
using System;
using UnityEngine;

[Serializable]
public class DriveScript : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public WheelCollider BackLeftWheel;

	public WheelCollider BackRightWheel;

	public WheelCollider trailerBack1;

	public WheelCollider trailerBack2;

	public WheelCollider trailerBack3;

	public WheelCollider trailerBack4;

	/// <summary>
	/// Indexed by CurrentGear; it needs at least one entry and no zero ratio, because motor torque
	/// is divided by the current ratio.
	/// </summary>
	public float[] GearRatio;

	public int CurrentGear;

	public bool forward = true;

	/// <summary>
	/// Expected to be -1, 0 or 1; it multiplies the motor torque, so -1 drives backward.
	/// </summary>
	public int gasInput;

	public bool brakeInput;

	public TouchSteering steeringInput;

	public controlScript ingame;

	public Transform centerOfM;

	public float EngineTorque = 600f;

	public float MaxEngineRPM = 3000f;

	public float MinEngineRPM = 1000f;

	public float EngineRPM;

	public virtual void Awake()
	{
		// -1 is Screen.SleepTimeout.NeverSleep, which keeps the display on while the game runs.
		Screen.sleepTimeout = -1;
	}

	public virtual void Start()
	{
		GetComponent<Rigidbody>().centerOfMass = centerOfM.localPosition;
		GameVars.trailerAttached = false;
	}

	public virtual void Update()
	{
		// This reads last frame's steer angle, which is written further down. Stiffness 1 while
		// turning lets the tyres slide into the curve, and 20 when straight holds the truck
		// against sideways drift.
		if (FrontLeftWheel.steerAngle != 0f)
		{
			WheelFrictionCurve sidewaysFriction = FrontLeftWheel.sidewaysFriction;
			sidewaysFriction.stiffness = 1f;
			FrontLeftWheel.sidewaysFriction = sidewaysFriction;
			WheelFrictionCurve sidewaysFriction2 = FrontRightWheel.sidewaysFriction;
			sidewaysFriction2.stiffness = 1f;
			FrontRightWheel.sidewaysFriction = sidewaysFriction2;
			WheelFrictionCurve sidewaysFriction3 = BackLeftWheel.sidewaysFriction;
			sidewaysFriction3.stiffness = 1f;
			BackLeftWheel.sidewaysFriction = sidewaysFriction3;
			WheelFrictionCurve sidewaysFriction4 = BackRightWheel.sidewaysFriction;
			sidewaysFriction4.stiffness = 1f;
			BackRightWheel.sidewaysFriction = sidewaysFriction4;
		}
		else
		{
			WheelFrictionCurve sidewaysFriction5 = FrontLeftWheel.sidewaysFriction;
			sidewaysFriction5.stiffness = 20f;
			FrontLeftWheel.sidewaysFriction = sidewaysFriction5;
			WheelFrictionCurve sidewaysFriction6 = FrontRightWheel.sidewaysFriction;
			sidewaysFriction6.stiffness = 20f;
			FrontRightWheel.sidewaysFriction = sidewaysFriction6;
			WheelFrictionCurve sidewaysFriction7 = BackLeftWheel.sidewaysFriction;
			sidewaysFriction7.stiffness = 20f;
			BackLeftWheel.sidewaysFriction = sidewaysFriction7;
			WheelFrictionCurve sidewaysFriction8 = BackRightWheel.sidewaysFriction;
			sidewaysFriction8.stiffness = 20f;
			BackRightWheel.sidewaysFriction = sidewaysFriction8;
		}
		if (gasInput == 1)
		{
			// Drag grows with speed and is lighter under forward throttle. At 15 m/s it is 0.5
			// with gas pressed and 0.75 otherwise, which caps top speed; reverse (-1) gets the
			// higher drag.
			rigidbody.drag = rigidbody.velocity.magnitude / 30f;
		}
		else
		{
			rigidbody.drag = rigidbody.velocity.magnitude / 20f;
		}
		// This uses the gear from before ShiftGears runs. For example, front wheels averaging 200
		// rpm in ratio 10 give 2000 engine RPM.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2f * GearRatio[CurrentGear];
		ShiftGears();
		// Torque is divided by the ratio, so 600 / 10 = 60 per front wheel at full gas.
		FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * gasInput;
		FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * gasInput;
		FrontLeftWheel.steerAngle = 35f * steeringInput.normalizedTurn;
		FrontRightWheel.steerAngle = 35f * steeringInput.normalizedTurn;
		if (GameVars.trailerAttached)
		{
			// When driving forward, trailerBack3/4 turn opposite to the cab's steering and
			// trailerBack1/2 turn with it, by up to 15 degrees; in reverse they are held straight.
			trailerBack3.steerAngle = (trailerBack4.steerAngle = (forward ? (-15f * steeringInput.normalizedTurn) : 0f));
			trailerBack1.steerAngle = (trailerBack2.steerAngle = (forward ? (15f * steeringInput.normalizedTurn) : 0f));
		}
	}

	/// <summary>
	/// The gear changes only when EngineRPM leaves the band from MinEngineRPM to MaxEngineRPM;
	/// inside that band CurrentGear stays as it is.
	/// </summary>
	public virtual void ShiftGears()
	{
		if (EngineRPM >= MaxEngineRPM)
		{
			// Above the band, it takes the first ratio in array order that keeps the left front
			// wheel's rpm times ratio under the maximum. If no ratio qualifies, the gear is
			// unchanged.
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{
					CurrentGear = i;
					break;
				}
			}
		}
		if (EngineRPM <= MinEngineRPM)
		{
			// Below the band, it scans from the last ratio backward and takes the first one that
			// lifts the product above the minimum; if none does, the gear is unchanged.
			for (int i = GearRatio.Length - 1; i >= 0; i--)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] > MinEngineRPM)
				{
					CurrentGear = i;
					break;
				}
			}
		}
	}
}
