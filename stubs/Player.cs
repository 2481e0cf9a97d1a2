// Stand-in for the Unity player: signs in, builds each scene in code, runs its frames and takes typed commands
// from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player
{
	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Time.timeScale = 1f;
		PlayerPrefs.values.Clear();
		Input.touches = new Touch[0];
		Input.axes.Clear();
		Input.buttons.Clear();
		GameVars.timesFailed = 0;
		Social.localUser.Authenticate(success => GameVars.isLoggedIn = success);
		Application.LoadLevel(args.Length > 0 ? args[0] : "level1");
		string line = "";
		do
		{
			string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
			{
				Command(words);
			}
			if (Application.levelToLoad != null)
			{
				Load(Application.levelToLoad);
			}
		}
		while ((line = Console.ReadLine()) != null);
	}

	private static void Command(string[] words)
	{
		switch (words[0])
		{
			case "frames":
				for (int i = int.Parse(words[1]); i > 0; i--)
				{
					Frame();
				}
				break;
			case "touch":
				Vector2 delta = words.Length > 5 ? new Vector2(float.Parse(words[4]), float.Parse(words[5])) : new Vector2();
				// Builds a single touch with fingerId 0 and replaces any other, so only one finger
				// exists at a time, unlike a device, which reports every finger that is down.
				Input.touches = new Touch[] { new Touch { position = new Vector2(float.Parse(words[1]), float.Parse(words[2])), deltaPosition = delta, deltaTime = 0.02f, phase = Enum.Parse<TouchPhase>(words[3]) } };
				break;
			case "axis":
				Input.axes[words[1]] = float.Parse(words[2]);
				break;
			case "button":
				Input.buttons[words[1]] = words[2] == "1";
				break;
			case "enter":
			case "exit":
				GameObject collider = new GameObject("collider") { tag = words[2] };
				Find(words[1]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider.AddComponent<Collider>());
				UnityEngine.Object.Destroy(collider);
				break;
			case "set":
			case "show":
				Member(words);
				break;
			case "prefs":
				Console.WriteLine("prefs " + words[1] + " = " + PlayerPrefs.GetInt(words[1]));
				break;
			default:
				Find("hud").SendMessage(words[0]);
				break;
		}
	}

	// set OBJECT COMPONENT MEMBER VALUE writes a member of a component; show OBJECT COMPONENT MEMBER prints one, or a static's where OBJECT is -.
	private static void Member(string[] words)
	{
		bool isStatic = words[0] == "show" && words[1] == "-";
		object target = isStatic ? null : words[2] == "GameObject" ? Find(words[1]) : Find(words[1]).components.Find(component => component.GetType().Name == words[2]);
		Type type = isStatic ? typeof(Player).Assembly.GetTypes().First(t => t.Name == words[2]) : target.GetType();
		BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
		FieldInfo field = type.GetField(words[3], flags);
		PropertyInfo property = type.GetProperty(words[3], flags);
		if (words[0] == "set")
		{
			object value = Convert.ChangeType(words[4], field != null ? field.FieldType : property.PropertyType);
			if (field != null)
			{
				field.SetValue(target, value);
			}
			else
			{
				property.SetValue(target, value);
			}
		}
		else
		{
			object value = field != null ? field.GetValue(target) : property.GetValue(target);
			Console.WriteLine(string.Join(" ", words.Skip(1)) + " = " + (value ?? "null"));
		}
	}

	private static GameObject Find(string name)
	{
		return GameObject.all.Find(gameObject => gameObject.name == name);
	}

	private static void Frame()
	{
		Time.frameCount++;
		// Every frame lasts a fixed 0.02 scaled seconds and runs FixedUpdate exactly once before
		// Update, whereas Unity's frame time varies and FixedUpdate may run zero or several times
		// a frame.
		double step = 0.02 * Time.timeScale;
		Time.deltaTime = (float)step;
		Time.sinceLoad += step;
		Each("FixedUpdate");
		Each("Update");
		MonoBehaviour.RunCoroutines();
		Input.touches = Input.touches.Where(touch => touch.phase != TouchPhase.Ended).Select(touch => new Touch { fingerId = touch.fingerId, position = touch.position, phase = TouchPhase.Stationary }).ToArray();
	}

	// Unity's order over the active objects: Awake, then Start before a behaviour's first update.
	private static void Each(string method)
	{
		foreach (GameObject gameObject in GameObject.all.ToArray())
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!gameObject.activeSelf || !gameObject.components.Contains(behaviour))
				{
					continue;
				}
				if (!behaviour.awake)
				{
					behaviour.awake = true;
					Call(behaviour, "Awake");
				}
				if (method != "Awake" && !behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
				if (method != "Awake" && method != "Start")
				{
					Call(behaviour, method);
				}
			}
		}
	}

	private static void Call(MonoBehaviour behaviour, string method)
	{
		// GetMethod finds only public methods, so a private Update or Start is never called here,
		// though Unity calls such messages whatever their access.
		behaviour.GetType().GetMethod(method)?.Invoke(behaviour, null);
	}

	// Every object of the old scene goes; PlayerPrefs and GameVars stay.
	private static void Load(string scene)
	{
		Console.WriteLine("loaded " + scene);
		Application.loadedLevelName = scene;
		Application.levelToLoad = null;
		GameObject.all.Clear();
		MonoBehaviour.coroutines.Clear();
		Time.sinceLoad = 0;
		if (scene.StartsWith("level"))
		{
			BuildLevel(int.Parse(scene.Substring(5)));
		}
		else if (scene == "PROTO_soldalix")
		{
			GameObject player = new GameObject("player");
			player.AddComponent<CharacterMotor>();
			player.AddComponent<FPSInputController>();
		}
		Each("Awake");
		Each("Start");
	}

	private static void BuildLevel(int level)
	{
		TouchSteering steeringWheel = new GameObject("steeringWheel").AddComponent<TouchSteering>();
		steeringWheel.transform.position = new Vector3(150f, 150f, 0f);
		GameObject truck = new GameObject("truck");
		truck.AddComponent<Rigidbody>();
		DriveScript drive = truck.AddComponent<DriveScript>();
		drive.GearRatio = new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		drive.centerOfM = Place(new GameObject("truckCenter"), 0f, -0.5f, 0f);
		drive.steeringInput = steeringWheel;
		WheelCollider[] wheels = new string[] { "frontLeft", "frontRight", "backLeft", "backRight", "trailer1", "trailer2", "trailer3", "trailer4" }.Select(Wheel).ToArray();
		drive.FrontLeftWheel = wheels[0];
		drive.FrontRightWheel = wheels[1];
		drive.BackLeftWheel = wheels[2];
		drive.BackRightWheel = wheels[3];
		drive.trailerBack1 = wheels[4];
		drive.trailerBack2 = wheels[5];
		drive.trailerBack3 = wheels[6];
		drive.trailerBack4 = wheels[7];
		GameObject trailer = new GameObject("trailer");
		Place(trailer, 0f, 0f, -6f);
		trailer.AddComponent<Rigidbody>();
		trailer.AddComponent<setMass>().centerOfMass = Place(new GameObject("trailerCenter"), 0f, -0.5f, -6f);
		attachTrailer hitch = trailer.AddComponent<attachTrailer>();
		hitch.vehicle = drive;
		GameObject hud = new GameObject("hud");
		hud.AddComponent<Animation>();
		controlScript control = hud.AddComponent<controlScript>();
		Control("btn_transmission").AddComponent<Image>().sprite = new Sprite { name = "forward" };
		Control("btn_gas");
		Control("btn_brake");
		GameObject mainCamera = new GameObject("mainCamera");
		cameraRotation orbit = mainCamera.AddComponent<cameraRotation>();
		orbit.target = truck.transform;
		orbit.steeringWheel = steeringWheel;
		GameObject headCamera = Inactive("headCamera");
		cabCam cab = headCamera.AddComponent<cabCam>();
		cab.target = truck.transform;
		cab.steeringWheel = steeringWheel;
		GameObject mirrors = Inactive("mirrors");
		GameObject mirrorsT = Inactive("mirrorsT");
		drive.ingame = control;
		control.vehicle = drive;
		control.FrontLeftWheel = wheels[0];
		control.FrontRightWheel = wheels[1];
		control.hudHolder = hud;
		control.reverseControl = new Sprite { name = "reverse" };
		control.timeText = new GameObject("timeText").AddComponent<Text>();
		control.mainCamera = mainCamera.AddComponent<Camera>();
		control.headCamera = headCamera.AddComponent<Camera>();
		control.mirrors = mirrors.transform;
		control.mirrorsT = mirrorsT.transform;
		control.trailerScript = hitch;
		loadTrailer loading = new GameObject("loadingBay").AddComponent<loadTrailer>();
		loading.ingame = control;
		loading.vehicle = drive;
		loading.trailerCam = Inactive("trailerCamera").AddComponent<Camera>();
		loading.logsTemp = Inactive("logsTemp");
		Place(loading.logsTemp, 0f, 3f, 0f);
		loading.logs = Inactive("logs");
		loading.mirrors = mirrors;
		loading.mirrorsT = mirrorsT;
		Parkingspace parking = new GameObject("parkingSpace").AddComponent<Parkingspace>();
		parking.nextLevelName = "level" + (level + 1);
		parking.controllerGui = control;
		parking.loadScript = loading;
		control.parkingScript = parking;
		new GameObject("EventSystem").AddComponent<EventSystem>();
	}

	private static WheelCollider Wheel(string name, int index)
	{
		WheelCollider wheel = new GameObject(name).AddComponent<WheelCollider>();
		GameObject mesh = new GameObject(name + "Mesh");
		if (index < 4)
		{
			mesh.AddComponent<WheelAlignmentScript>().CorrespondingCollider = wheel;
		}
		else
		{
			mesh.AddComponent<trailerWheelAlignment>().CorrespondingCollider = wheel;
		}
		return wheel;
	}

	private static Transform Place(GameObject gameObject, float x, float y, float z)
	{
		gameObject.transform.position = new Vector3(x, y, z);
		return gameObject.transform;
	}

	private static GameObject Control(string name)
	{
		GameObject button = new GameObject(name) { tag = "controlButton" };
		button.AddComponent<Button>();
		return button;
	}

	private static GameObject Inactive(string name)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}
}
