/*
 * On entering a TrailerTrigger-tagged collider, hinges this object to the vehicle's Rigidbody
 * unless GameVars.trailerAttached is already set, then sets it.
 */
using System;
using UnityEngine;

[Serializable]
public class attachTrailer : MonoBehaviour
{
	public DriveScript vehicle;

	public virtual void OnTriggerEnter(Collider coll)
	{
		if (coll.tag == "TrailerTrigger" && !GameVars.trailerAttached)
		{
			gameObject.AddComponent<HingeJoint>().connectedBody = vehicle.GetComponent<Rigidbody>();
			GameVars.trailerAttached = true;
		}
	}
}
