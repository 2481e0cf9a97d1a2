/*
 * Counts the overlapping "ParkingTrigger" colliders and tells controlScript the level is done once
 * four overlap at once and the trailer has been loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class Parkingspace : MonoBehaviour
{
	private int parkingTriggerCount;

	public string nextLevelName;

	public controlScript controllerGui;

	public loadTrailer loadScript;

	public virtual void OnTriggerEnter(Collider coll)
	{
		if (coll.tag != "ParkingTrigger")
		{
			return;
		}
		parkingTriggerCount++;
		// This fires only on the entry that makes the count exactly four. If the trailer finishes
		// loading later, one trigger has to exit and re-enter.
		if (parkingTriggerCount == 4 && loadScript.isTrailerLoaded)
		{
			controllerGui.fireDone();
		}
	}

	public virtual void OnTriggerExit(Collider coll)
	{
		if (coll.tag == "ParkingTrigger")
		{
			parkingTriggerCount--;
		}
	}
}
