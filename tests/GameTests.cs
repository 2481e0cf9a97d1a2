/*
 * Runs the game through Player.Main, feeding a command script on standard input and capturing
 * everything printed to standard output, then checks the end of that text or a part of it. Scripts
 * mix control names such as gasPedalDown or restartBtn with commands such as frames, touch, set,
 * show, enter, exit, axis, button and prefs, and each show line prints object, component, member
 * and value. Console, PlayerPrefs, Time and Advertisement.nextResult are process-wide statics, so
 * the assembly attribute turns off parallel tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the game as its users do: the Player with a command script, asserting on what it prints.
public class GameTests
{
	/// <summary>
	/// A one-finger drag: it touches down at (150, 230), runs a frame, moves to (230, 150) with a
	/// delta of (80, -80), and runs another frame.
	/// </summary>
	private const string Steer = "touch 150 230 Began\nframes 1\ntouch 230 150 Moved 80 -80\nframes 1\n";

	/// <summary>
	/// Each line is 32 characters, so Load.Substring(32) drops one line and leaves three enters.
	/// </summary>
	private static readonly string Load = string.Concat(Enumerable.Repeat("enter loadingBay ParkingTrigger\n", 4));

	/// <summary>
	/// Each line is 34 characters, so Park.Substring(34) leaves three enters.
	/// </summary>
	private static readonly string Park = string.Concat(Enumerable.Repeat("enter parkingSpace ParkingTrigger\n", 4));

	/// <summary>
	/// Console input and output are swapped before Main runs, so the returned string holds only
	/// this run's output.
	/// </summary>
	private static string Run(string script, string scene = "level1")
	{
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader(script));
		Console.SetOut(output);
		Player.Main(new string[] { scene });
		return output.ToString();
	}

	[Fact]
	public void PedalsAndTransmission()
	{
		string output = Run("gasPedalDown\nframes 1\nshow frontLeft WheelCollider motorTorque\ngasPedalUp\ntransmissionControlClick\ngasPedalDown\nframes 1\nshow frontRight WheelCollider motorTorque\nshow btn_transmission Image sprite\ngasPedalUp\nframes 1\nshow frontLeft WheelCollider motorTorque\nbrakePedalDown\nshow frontLeft WheelCollider brakeTorque\nbrakePedalUp\nshow frontRight WheelCollider brakeTorque");
		// The expected text starts at " = " so the first show line can follow any earlier output.
		// Reverse gives the same torque with its sign flipped.
		Assert.EndsWith(" = 139.21114\nfrontRight WheelCollider motorTorque = -139.21114\nbtn_transmission Image sprite = reverse\nfrontLeft WheelCollider motorTorque = 0\nfrontLeft WheelCollider brakeTorque = 40\nfrontRight WheelCollider brakeTorque = 0\n", output);
	}

	[Fact]
	public void GearsShiftWithRpm()
	{
		string output = Run("gasPedalDown\nset frontLeft WheelCollider rpm 1000\nset frontRight WheelCollider rpm 1000\nframes 1\nshow truck DriveScript CurrentGear\nshow frontLeft WheelCollider motorTorque\nset frontLeft WheelCollider rpm 300\nset frontRight WheelCollider rpm 300\nframes 1\nshow truck DriveScript CurrentGear");
		// At an rpm of 1000 on both front wheels the truck is in gear 1. At 300 it drops back to
		// gear 0.
		Assert.EndsWith(" = 1\nfrontLeft WheelCollider motorTorque = 221.4022\ntruck DriveScript CurrentGear = 0\n", output);
	}

	[Fact]
	public void SteeringWheelTurnsAndReturns()
	{
		// After the finger lifts, the steer angle falls from 15.75 to 5.25 in ten frames and
		// reaches 0 ten frames later.
		string output = Run(Steer + "show frontLeft WheelCollider steerAngle\ntouch 230 150 Ended\nframes 10\nshow frontRight WheelCollider steerAngle\nframes 10\nshow frontLeft WheelCollider steerAngle");
		Assert.EndsWith(" = 15.75\nfrontRight WheelCollider steerAngle = 5.25\nfrontLeft WheelCollider steerAngle = 0\n", output);
	}

	[Fact]
	public void HitchedTrailerSteersGoingForward()
	{
		// Unhitched, the trailer wheels stay straight. Once hitched, the trailer2 and trailer3
		// wheels turn 6.75 degrees in opposite directions. In reverse, trailer4 reads 0.
		string output = Run(Steer + "show trailer1 WheelCollider steerAngle\nenter trailer TrailerTrigger\nshow - GameVars trailerAttached\nframes 1\nshow trailer2 WheelCollider steerAngle\nshow trailer3 WheelCollider steerAngle\ntransmissionControlClick\nframes 1\nshow trailer4 WheelCollider steerAngle");
		Assert.EndsWith(" = 0\n- GameVars trailerAttached = True\ntrailer2 WheelCollider steerAngle = 6.75\ntrailer3 WheelCollider steerAngle = -6.75\ntrailer4 WheelCollider steerAngle = 0\n", output);
	}

	[Fact]
	public void FourTriggersAtTheBayLoadTheLogs()
	{
		// The fourth enter turns the main camera off, and the trailer camera shows the lowered
		// logs. After about 80 frames the logs are active and the main camera is back.
		string output = Run(Load + "show mainCamera GameObject activeSelf\nframes 10\nshow trailerCamera GameObject activeSelf\nshow logsTemp Transform localPosition\nframes 70\nshow logs GameObject activeSelf\nshow mainCamera GameObject activeSelf");
		Assert.EndsWith(" = False\ntrailerCamera GameObject activeSelf = True\nlogsTemp Transform localPosition = (0.00, 2.60, 0.00)\nlogs GameObject activeSelf = True\nmainCamera GameObject activeSelf = True\n", output);
		// With an exit among the four enters, the logs are still hidden 80 frames later.
		output = Run(Load.Substring(32) + "exit loadingBay ParkingTrigger\nenter loadingBay ParkingTrigger\nframes 80\nshow logs GameObject activeSelf");
		Assert.EndsWith("logs GameObject activeSelf = False\n", output);
	}

	[Fact]
	public void ParkingTheLoadedTrailerFinishes()
	{
		// A full round reports score and achievement, unlocks level2, stores the best time, plays
		// doneUpAnimation and shows the interstitial. Time is stopped 60 frames later.
		string output = Run(Load + "frames 80\n" + Park + "prefs level2\nprefs level1_time\nshow timeText Text text\nshow hud Animation played\nframes 60\nshow - Time timeScale");
		Assert.EndsWith("Social.ReportScore 1 YOUR_LEADERBOARD_ID_LEVEL1\nSocial.ReportProgress YOUR_ACHIEVEMENT_ID_LEVEL1 100\nprefs level2 = 1\nprefs level1_time = 1\ntimeText Text text = Best Time: 1 sec\nhud Animation played = doneUpAnimation\nAdMobAndroid.displayInterstitial\n- Time timeScale = 0\n", output);
		// Parking without the logs unlocks nothing, and neither does an exit among the four
		// parking enters.
		Assert.EndsWith("prefs level2 = 0\n", Run(Park + "prefs level2"));
		Assert.EndsWith("prefs level2 = 0\n", Run(Load + "frames 80\n" + Park.Substring(34) + "exit parkingSpace ParkingTrigger\nenter parkingSpace ParkingTrigger\nprefs level2"));
		// Three rounds in one run, joined by restartBtn and waiting 170, 80 and 170 frames, must
		// report the scores 3, 1 and 1 in that order.
		output = Run(Load + "frames 170\n" + Park + "restartBtn\n" + Load + "frames 80\n" + Park + "restartBtn\n" + Load + "frames 170\n" + Park);
		Assert.Matches(@"Score 3 [\s\S]*Score 1 [\s\S]*Score 1 ", output);
	}

	[Fact]
	public void ThirdFailureInARowShowsAVideo()
	{
		string output = Run("fireFailed\nshow btn_brake Button interactable\nframes 60\nshow - Time timeScale\nfireDone\nshow hud Animation played\nrestartBtn\nfireFailed\nframes 60\nrestartBtn\nfireFailed\nframes 60");
		// The first failure disables the brake button and stops time 60 frames later. After two
		// restarts, the third failure shows the video.
		Assert.Contains(" = False\n- Time timeScale = 0\nhud Animation played = failedUpAnimation\nloaded level1\nloaded level1\nAdvertisement.Show: video shown\n", output);
	}

	[Fact]
	public void PauseAndResume()
	{
		string output = Run("pauseBtn\nshow btn_gas Button interactable\nframes 60\nshow - Time timeScale\npauseResumeBtn\nframes 1\nshow - Time timeScale\nshow btn_gas Button interactable");
		Assert.EndsWith(" = False\n- Time timeScale = 0\n- Time timeScale = 1\nbtn_gas Button interactable = True\n", output);
	}

	[Fact]
	public void CameraButtonSwapsCameras()
	{
		string output = Run("cameraBtn\nshow mainCamera GameObject activeSelf\nshow headCamera GameObject activeSelf\nshow mirrors GameObject activeSelf\ncameraBtn\nshow mainCamera GameObject activeSelf\nshow mirrorsT GameObject activeSelf");
		Assert.EndsWith(" = False\nheadCamera GameObject activeSelf = True\nmirrors GameObject activeSelf = True\nmainCamera GameObject activeSelf = True\nmirrorsT GameObject activeSelf = False\n", output);
	}

	[Fact]
	public void FingerOffTheWheelOrbitsTheCamera()
	{
		string output = Run(Steer + "show mainCamera Transform position\ntouch 230 150 Ended\nframes 1\ntouch 400 300 Began\nframes 1\ntouch 450 300 Moved 50 0\nframes 1\nshow mainCamera Transform position");
		Assert.EndsWith(" = (0.00, 0.00, -6.00)\nmainCamera Transform position = (-1.78, 3.00, -4.88)\n", output);
	}

	[Fact]
	public void ButtonsLoadLevels()
	{
		// With the default Skipped result, skipBtn loads nothing, so the next line comes from
		// mainBtn.
		Assert.EndsWith("loaded level1\nloaded level2\nAdvertisement.Show rewardedVideo: Skipped\nloaded menu\n", Run("restartBtn\nnextBtn\nskipBtn\nmainBtn"));
		Advertisement.nextResult = ShowResult.Finished;
		string output = Run("skipBtn\nprefs level2");
		// The result is reset before the assertion, so a failure here cannot leave Finished set
		// for later tests.
		Advertisement.nextResult = ShowResult.Skipped;
		Assert.EndsWith("Finished\nloaded level2\nprefs level2 = 1\n", output);
	}

	[Fact]
	public void LevelStartReadsItsLeaderboard()
	{
		string script = "show hud Animation played\nshow hud controlScript leaderBoardID";
		Assert.EndsWith(" = textDown\nhud controlScript leaderBoardID = YOUR_LEADERBOARD_ID_LEVEL1\n", Run(script));
		// level2 plays no opening animation and reads its own leaderboard ID.
		Assert.EndsWith(" = null\nhud controlScript leaderBoardID = YOUR_LEADERBOARD_ID_LEVEL2\n", Run(script, "level2"));
	}

	[Fact]
	public void WheelMeshesSteerAndRoll()
	{
		string output = Run("set frontLeft WheelCollider rpm 50\nset trailer1 WheelCollider steerAngle 10\nset trailer1 WheelCollider rpm 50\nframes 2\nshow frontLeftMesh Transform eulerAngles\nshow trailer1Mesh Transform eulerAngles");
		// The trailer mesh takes the collider's 10-degree steer angle as yaw, on top of the same
		// roll as the truck wheel.
		Assert.EndsWith(" = (6.00, 0.00, 0.00)\ntrailer1Mesh Transform eulerAngles = (6.00, 10.00, 0.00)\n", output);
	}

	[Fact]
	public void BodiesTakeTheirCentreOfMass()
	{
		string output = Run("show truck Rigidbody centerOfMass\nshow trailer Rigidbody centerOfMass");
		Assert.EndsWith(" = (0.00, -0.50, 0.00)\ntrailer Rigidbody centerOfMass = (0.00, -0.50, -6.00)\n", output);
	}

	[Fact]
	public void PrototypeWalksAndJumps()
	{
		// The motor walks forward while the Vertical axis is 1. It rises on Jump and is back at
		// height 0 within 100 frames.
		string output = Run("axis Vertical 1\nframes 50\nshow player Transform position\naxis Vertical 0\nbutton Jump 1\nframes 10\nshow player Transform position\nbutton Jump 0\nframes 100\nshow player Transform position", "PROTO_soldalix");
		Assert.EndsWith(" = (0.00, 0.00, 5.88)\nplayer Transform position = (0.00, 1.08, 6.00)\nplayer Transform position = (0.00, 0.00, 6.00)\n", output);
	}
}
