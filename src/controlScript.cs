/*
 * Runs the in-level HUD and level flow. Button handlers feed gas, brake and transmission state
 * into DriveScript and the front wheel colliders. The pause, done and failed handlers play HUD
 * animations and start waitTime, which flips Time.timeScale after a delay. fireDone stores unlocks
 * and best times in PlayerPrefs and, when logged in, reports them to the Social API. Start looks
 * up "btn_transmission" and the "controlButton" objects and reads the level's leaderboard ID from
 * the levelData resource. Done and failed are exclusive: whichever fires first blocks the other.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Prime31;
using UnityEngine.Advertisements;
using System.Xml;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

[Serializable]
public class controlScript : MonoBehaviour
{
	public DriveScript vehicle;

	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public GameObject hudHolder;

	/// <summary>
	/// Mirrored into vehicle.forward; it decides the sign of gasInput on the next gas press.
	/// </summary>
	private bool reverse;

	/// <summary>
	/// Set while waitTime runs, so overlapping pause toggles are dropped.
	/// </summary>
	private bool isPause;

	private Image transmissionControl;

	/// <summary>
	/// Captured from the button in Start so the forward sprite can be restored.
	/// </summary>
	private Sprite forwardControl;

	public Sprite reverseControl;

	public Text timeText;

	public Camera mainCamera;

	public Camera headCamera;

	public Transform mirrors;

	public Transform mirrorsT;

	public attachTrailer trailerScript;

	private GameObject[] controlBtns;

	public Parkingspace parkingScript;

	/// <summary>
	/// Limits the post-result ad logic to once per level load.
	/// </summary>
	private bool oneTimeDisplay;

	private string leaderBoardID;

	private int allTimes;

	private bool failed;

	private bool finished;

	public virtual void Start()
	{
		// Requests the interstitial ahead of time so it is ready for display at the level's end.
		if (!AdMobAndroid.isInterstitialReady())
		{
			AdMobAndroid.requestInterstitial("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		}
		// Restarts time, because waitTime may have left timeScale at 0 from the previous scene.
		Time.timeScale = 1f;
		AudioListener.pause = false;
		transmissionControl = GameObject.Find("btn_transmission").GetComponent<Image>();
		forwardControl = transmissionControl.sprite;
		controlBtns = GameObject.FindGameObjectsWithTag("controlButton");
		if (GameVars.isLoggedIn)
		{
			TextAsset textAsset = (TextAsset)Resources.Load("levelData");
			if (textAsset != null)
			{
				XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(textAsset.text));
				// With no resolver, parsing does not fetch external resources.
				xmlTextReader.XmlResolver = null;
				while (xmlTextReader.Read())
				{
					// Matches a level element whose id equals the scene name and takes its text as
					// the leaderboard ID. If several match, the last one wins; if none match,
					// leaderBoardID stays null.
					if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == "level" && xmlTextReader.GetAttribute("id") == Application.loadedLevelName)
					{
						leaderBoardID = xmlTextReader.ReadElementString();
					}
				}
			}
		}
		// Only these two levels open with the message panel shown; closeMessage raises it again.
		if (Application.loadedLevelName == "level1")
		{
			hudHolder.animation.Play("textDown");
		}
		else if (Application.loadedLevelName == "level15")
		{
			hudHolder.animation.Play("textDown");
		}
	}

	public virtual void transmissionControlClick()
	{
		if (!reverse)
		{
			reverse = true;
			transmissionControl.sprite = reverseControl;
			vehicle.forward = false;
		}
		else
		{
			reverse = false;
			transmissionControl.sprite = forwardControl;
			vehicle.forward = true;
		}
	}

	public virtual void gasPedalDown()
	{
		// The sign depends on the transmission state at press time, so switching while holding gas
		// keeps the old sign until the next press.
		if (reverse)
		{
			vehicle.gasInput = -1;
		}
		else
		{
			vehicle.gasInput = 1;
		}
	}

	public virtual void gasPedalUp()
	{
		vehicle.gasInput = 0;
	}

	public virtual void brakePedalDown()
	{
		// Only the front wheels brake. loadTrailer writes the same brakeTorque fields during
		// loading.
		FrontLeftWheel.brakeTorque = 40f;
		FrontRightWheel.brakeTorque = 40f;
	}

	public virtual void brakePedalUp()
	{
		FrontLeftWheel.brakeTorque = 0f;
		FrontRightWheel.brakeTorque = 0f;
	}

	public virtual void pauseBtn()
	{
		AudioListener.pause = true;
		foreach (GameObject gameObject in controlBtns)
		{
			gameObject.GetComponent<Button>().interactable = false;
		}
		hudHolder.animation.Play("pauseUpAnimation");
		// Time stops only after the pause animation's clip length has passed.
		StartCoroutine(waitTime(hudHolder.animation.clip.length, false, false));
	}

	public virtual void pauseResumeBtn()
	{
		AudioListener.pause = false;
		// Starts waitTime with no delay so timeScale flips back; if another toggle is still
		// running, the isPause guard drops this one.
		StartCoroutine(waitTime(0, false, false));
		hudHolder.animation.Play("pauseDownAnimation");
		foreach (GameObject gameObject in controlBtns)
		{
			gameObject.GetComponent<Button>().interactable = true;
		}
	}

	public virtual void closeMessage()
	{
		hudHolder.animation.Play("textUp");
	}

	public virtual void restartBtn()
	{
		// Reloading runs Start again, which restores timeScale and audio.
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void mainBtn()
	{
		Application.LoadLevel(1);
	}

	public virtual void fireDone()
	{
		// The first result wins; this also ignores repeat calls from Parkingspace when the
		// triggers re-enter.
		if (!failed && !finished)
		{
			finished = true;
			// Removing the orbit scripts freezes both views for the result screen.
			UnityEngine.Object.Destroy(mainCamera.GetComponent<cameraRotation>());
			UnityEngine.Object.Destroy(headCamera.GetComponent<cameraRotation>());
			hudHolder.animation.Play("doneUpAnimation");
			StartCoroutine(waitTime(hudHolder.animation.clip.length, false, true));
			AudioListener.pause = true;
			foreach (GameObject gameObject in controlBtns)
			{
				gameObject.GetComponent<Button>().interactable = false;
			}
			// Unlocks the next level by storing 1 under its scene name.
			PlayerPrefs.SetInt(parkingScript.nextLevelName, 1);
			float time = Time.timeSinceLevelLoad;
			// A stored 0 means no record, so the first finish is always saved; after that only a
			// lower time replaces it. Times are truncated, so 47.8 s is stored as 47.
			if (PlayerPrefs.GetInt(Application.loadedLevelName + "_time", 0) == 0)
			{
				PlayerPrefs.SetInt(Application.loadedLevelName + "_time", (int)time);
			}
			if (PlayerPrefs.GetInt(Application.loadedLevelName + "_time", 0) > time)
			{
				PlayerPrefs.SetInt(Application.loadedLevelName + "_time", (int)time);
			}
			timeText.text = "Best Time: " + PlayerPrefs.GetInt(Application.loadedLevelName + "_time") + " sec";
			if (GameVars.isLoggedIn)
			{
				// Reports the stored best time, not this run's time.
				Social.ReportScore(PlayerPrefs.GetInt(Application.loadedLevelName + "_time"), leaderBoardID, OnSubmitScore);
				if (Application.loadedLevelName == "level1")
				{
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL1", 100.0, OnSubmitAchievement);
				}
				else if (Application.loadedLevelName == "level3")
				{
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL3", 100.0, OnSubmitAchievement);
				}
				else if (Application.loadedLevelName == "level5")
				{
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL5", 100.0, OnSubmitAchievement);
				}
				else if (Application.loadedLevelName == "level10")
				{
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL10", 100.0, OnSubmitAchievement);
				}
				else if (Application.loadedLevelName == "level15")
				{
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL15", 100.0, OnSubmitAchievement);
				}
			}
		}
	}

	public virtual void nextBtn()
	{
		// nextLevelName is both the PlayerPrefs unlock key and the scene to load.
		Application.LoadLevel(parkingScript.nextLevelName);
	}

	public virtual void fireFailed()
	{
		if (!finished && !failed)
		{
			failed = true;
			UnityEngine.Object.Destroy(mainCamera.GetComponent<cameraRotation>());
			UnityEngine.Object.Destroy(headCamera.GetComponent<cameraRotation>());
			hudHolder.animation.Play("failedUpAnimation");
			StartCoroutine(waitTime(hudHolder.animation.clip.length, true, false));
			AudioListener.pause = true;
			foreach (GameObject gameObject in controlBtns)
			{
				gameObject.GetComponent<Button>().interactable = false;
			}
		}
	}

	public virtual void cameraBtn()
	{
		// Swaps between the orbit camera and the cab camera; the mirrors are shown only with the
		// cab camera.
		if (mainCamera.gameObject.activeSelf)
		{
			mainCamera.gameObject.SetActive(false);
			headCamera.gameObject.SetActive(true);
			mirrors.gameObject.SetActive(true);
			mirrorsT.gameObject.SetActive(true);
		}
		else
		{
			mirrors.gameObject.SetActive(false);
			mirrorsT.gameObject.SetActive(false);
			headCamera.gameObject.SetActive(false);
			mainCamera.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Waits, then toggles timeScale between 0 and 1, so calls must alternate between stopping and
	/// restarting time. The parameters shadow the fields of the same names. Starting with
	/// timesFailed at 0, the third failure shows an ad and resets the counter.
	/// </summary>
	private IEnumerator waitTime(float time, bool failed, bool finished)
	{
		// A call that arrives while another is waiting is discarded, not queued.
		if (isPause)
		{
			yield break;
		}
		isPause = true;
		yield return new WaitForSeconds(time);
		if (Time.timeScale == 0f)
		{
			Time.timeScale = 1f;
		}
		else
		{
			Time.timeScale = 0f;
		}
		if (failed)
		{
			if (!oneTimeDisplay)
			{
				if (GameVars.timesFailed > 1)
				{
					Advertisement.Show();
					GameVars.timesFailed = 0;
				}
				else
				{
					GameVars.timesFailed++;
				}
				oneTimeDisplay = true;
			}
		}
		else if (finished && !oneTimeDisplay)
		{
			// A finish shows the preloaded interstitial once.
			AdMobAndroid.displayInterstitial();
			oneTimeDisplay = true;
		}
		isPause = false;
	}

	public virtual void skipBtn()
	{
		ShowOptions showOptions = new ShowOptions();
		showOptions.resultCallback = handleShowResult;
		// Only a fully watched rewarded video unlocks and loads the next level; skipped or failed
		// views change nothing.
		Advertisement.Show("rewardedVideo", showOptions);
	}

	private void handleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			PlayerPrefs.SetInt(parkingScript.nextLevelName, 1);
			Application.LoadLevel(parkingScript.nextLevelName);
		}
	}

	/// <summary>
	/// Callback for Social.ReportScore; the result is not used.
	/// </summary>
	public virtual void OnSubmitScore(bool result)
	{
	}

	public virtual void OnSubmitAchievement(bool result)
	{
	}
}
