/*
 * Runs the log-loading sequence. When four "ParkingTrigger" colliders overlap at once, it hides
 * the mirrors, switches to the trailer camera and holds the front brakes while the temporary logs
 * slide down. Once they reach local y 0, it restores the main camera and the brakes, shows the
 * real logs, sets isTrailerLoaded for Parkingspace to check, and removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class loadTrailer : MonoBehaviour
{
	private int parkingTriggerCount;

	public controlScript ingame;

	public DriveScript vehicle;

	public Camera trailerCam;

	public bool isTrailerLoaded;

	public GameObject logsTemp;

	public GameObject logs;

	public GameObject mirrors;

	public GameObject mirrorsT;

	private bool loadNow;

	private bool completedTask;

	private bool loadLogsReady;

	public virtual void Update()
	{
		if (!loadNow)
		{
			return;
		}
		// Reapplied every frame so that releasing the brake pedal cannot free the truck mid-load.
		vehicle.FrontRightWheel.brakeTorque = 1000f;
		vehicle.FrontLeftWheel.brakeTorque = 1000f;
		if (loadLogsReady)
		{
			Vector3 localPosition = logsTemp.transform.localPosition;
			// The logs fall 2 units per second; a start height of 6 would take 3 seconds.
			localPosition.y -= 2f * Time.deltaTime;
			logsTemp.transform.localPosition = localPosition;
		}
		// completedTask is set in startLoading, so this ends the drop once the logs reach zero.
		if (logsTemp.transform.localPosition.y <= 0f && completedTask)
		{
			loadLogsReady = false;
			trailerCam.gameObject.SetActive(false);
			ingame.mainCamera.gameObject.SetActive(true);
			vehicle.FrontRightWheel.brakeTorque = 0f;
			vehicle.FrontLeftWheel.brakeTorque = 0f;
			UnityEngine.Object.Destroy(logsTemp);
			logs.SetActive(true);
			loadNow = false;
			isTrailerLoaded = true;
			// Removing the component stops later triggers from restarting the sequence.
			UnityEngine.Object.Destroy(gameObject.GetComponent<loadTrailer>());
		}
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		if (coll.tag != "ParkingTrigger")
		{
			return;
		}
		parkingTriggerCount++;
		if (parkingTriggerCount == 4)
		{
			mirrors.SetActive(false);
			mirrorsT.SetActive(false);
			startLoading();
		}
	}

	public virtual void OnTriggerExit(Collider coll)
	{
		if (coll.tag == "ParkingTrigger")
		{
			parkingTriggerCount--;
		}
	}

	public virtual void startLoading()
	{
		// completedTask limits loading to once, even if the trigger count reaches four again.
		if (!completedTask)
		{
			ingame.mainCamera.gameObject.SetActive(false);
			loadNow = true;
			trailerCam.gameObject.SetActive(true);
			logsTemp.SetActive(true);
			loadLogsReady = true;
			completedTask = true;
		}
	}
}
