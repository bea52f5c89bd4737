// The example host: does the Unity engine's part for the game's scripts and no more. It builds the
// scenes in code (blank placeholders, no art), runs frames, delivers button clicks as messages and
// prints what the screen shows.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public const float STEP = 0.02f;

	// With the word "ai", the player's car drives itself.
	public static bool ai;
	public static VehicleSelectController vehicleSelect;
	public static GameController game;

	static List<GameObject> panels = new List<GameObject>();
	static List<Text> labels = new List<Text>();
	static List<Light> lights = new List<Light>();
	static List<AudioSource> sources = new List<AudioSource>();

	public static void Main(string[] args)
	{
		ai = args.Contains("ai");
		Start();
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
			Console.WriteLine(Screen());
		}
		// The engine saves PlayerPrefs when the application quits.
		PlayerPrefs.Save();
	}

	public static void Start()
	{
		Engine.sceneBuilder = level =>
		{
			panels.Clear();
			labels.Clear();
			lights.Clear();
			sources.Clear();
			if (level == 0)
				BuildVehicleSelect();
			else
				BuildGame();
		};
		Application.LoadLevel(0);
		Engine.Frame(STEP);
	}

	// OBJECT METHOD [ARG] sends a message as a button would; wait SECONDS runs frames; tilt X tilts the device.
	public static void Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "wait")
			Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "tilt")
			Input.acceleration = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0f, 0f);
		else
		{
			GameObject target = GameObject.Find(words[0]);
			if (target == null)
				Console.WriteLine("No active object " + words[0]);
			else if (words[1] == "SetActive")
				target.SetActive(bool.Parse(words[2]));
			else
				target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
		}
		Engine.Frame(STEP);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / STEP); i++)
			Engine.Frame(STEP);
	}

	public static string Screen()
	{
		List<string> lines = new List<string>();
		lines.Add("menus: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
		foreach (Text label in labels.Where(l => l.gameObject.activeInHierarchy && l.text != ""))
			lines.Add(label.name + ": " + label.text.Replace("\n", " | "));
		if (Application.loadedLevel == 0)
		{
			VehicleInfo vehicle = (VehicleInfo)vehicleSelect.GetSelectedItemInfo();
			lines.Add("vehicle: " + vehicle.id + (vehicle.isUnlocked ? ", unlocked" : ", locked, $" + vehicle.price) +
				", weapon level " + vehicleSelect.sliderWeaponLevel.value + ", heading " + Heading(vehicle.transform));
		}
		else
		{
			CarController car = game.carController;
			float x = car.transform.position.x;
			int lane = Enumerable.Range(0, TrafficGenerator.lanePositions.Length).OrderBy(i => Math.Abs(TrafficGenerator.lanePositions[i] - x)).First();
			foreach (TrafficVehicleController vehicle in game.trafficGenerator.vehicles.Where(v => v.tag == CriminalController.TAG))
				lines.Add(string.Format(CultureInfo.InvariantCulture, "criminal: x {0:F1}, {1:F0} m ahead", vehicle.transform.position.x, vehicle.transform.position.z - car.transform.position.z));
			// Traffic within 50 m, nearest first; a car turned around drives the opposite way.
			float z = car.transform.position.z;
			lines.Add("traffic: " + string.Join("; ", game.trafficGenerator.vehicles
				.Where(v => v.gameObject.activeSelf && v.tag == TrafficVehicleController.TAG && Math.Abs(v.transform.position.z - z) <= 50f)
				.OrderBy(v => Math.Abs(v.transform.position.z - z))
				.Select(v => string.Format(CultureInfo.InvariantCulture, "x {0:F1}, {1:F0} m{2}", v.transform.position.x, v.transform.position.z - z,
					(v.transform.rotation * new Vector3(0f, 0f, 1f)).z < 0f ? " opposite" : ""))));
			lines.Add("lights: " + string.Join(", ", lights.Where(l => l.gameObject.activeInHierarchy).Select(l => l.name)) +
				"; playing: " + string.Join(", ", sources.Where(s => s.isPlaying).Select(s => s.name)));
			lines.Add(string.Format(CultureInfo.InvariantCulture, "player: {0} km/h, x {1:F1} (lane {2}), {3}", (int)(car.currentSpeed * 3.6f), x, lane, car.state));
		}
		return string.Join("\n", lines) + "\n";
	}

	// Whole degrees, 0 to 359, clockwise from +z seen from above.
	static int Heading(Transform transform)
	{
		Vector3 forward = transform.rotation * new Vector3(0f, 0f, 1f);
		return ((int)Math.Round(Math.Atan2(forward.x, forward.z) / Mathf.Deg2Rad) + 360) % 360;
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0f, float z = 0f, bool active = true)
	{
		GameObject made = new GameObject(name);
		Vector3 origin = new Vector3(0f, -7.8f, 0f);
		if (parent != null)
		{
			made.transform.parent = parent.transform;
			origin = parent.transform.position;
		}
		made.transform.position = origin + new Vector3(x, 0f, z);
		made.SetActive(active);
		return made;
	}

	static GameObject Panel(string name)
	{
		GameObject panel = Make(name, null, 0f, 0f, false);
		panels.Add(panel);
		return panel;
	}

	static Text Label(string name, GameObject parent = null)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		labels.Add(label);
		return label;
	}

	static Light Lamp(string name, GameObject parent = null, float z = 0f, bool active = true)
	{
		Light light = Make(name, parent, 0f, z, active).AddComponent<Light>();
		lights.Add(light);
		return light;
	}

	static void BuildVehicleSelect()
	{
		vehicleSelect = new GameObject("vehicleSelect").AddComponent<VehicleSelectController>();
		vehicleSelect.lblMoney = Label("lblMoney");
		vehicleSelect.lblUpgradeCost = Label("lblUpgradeCost");
		vehicleSelect.sliderWeaponLevel = Make("sliderWeaponLevel").AddComponent<Slider>();
		vehicleSelect.dialogPurchase = Panel("dialogPurchase");
		vehicleSelect.lblPurchaseMessage = Label("lblPurchaseMessage", vehicleSelect.dialogPurchase);
		vehicleSelect.dialogNightDay = Panel("dialogNightDay");
		vehicleSelect.items = new ItemInfo[] { Vehicle("police", 0, true), Vehicle("interceptor", 3000, false) };
	}

	static VehicleInfo Vehicle(string id, int price, bool isUnlocked)
	{
		GameObject showcase = Make("vehicle_" + id);
		showcase.AddComponent<ItemRotator>();
		VehicleInfo info = showcase.AddComponent<VehicleInfo>();
		info.id = id;
		info.price = price;
		info.isUnlocked = isUnlocked;
		return info;
	}

	static void BuildGame()
	{
		GameObject root = new GameObject("game");
		UIController ui = root.AddComponent<UIController>();
		game = root.AddComponent<GameController>();
		root.AddComponent<PoliceGameController>();
		TrafficGenerator traffic = root.AddComponent<TrafficGenerator>();
		sources.Add(root.AddComponent<AudioSource>());
		root.AddComponent<InGameMusicController>().inGameMusic = new AudioClip();
		root.AddComponent<AmbientController>().sun = Lamp("sun");
		Make("impactEmitter").AddComponent<ParticleSystem>();

		ui.menuStart = Panel("menuStart");
		ui.menuPause = Panel("menuPause");
		ui.menuGameOver = Panel("menuGameOver");
		ui.menuGameOverBasic = Panel("menuGameOverBasic");
		ui.btnPause = Panel("btnPause");
		ui.lblGameOverTitle = Label("lblGameOverTitle", ui.menuGameOver);
		ui.lblGameOverResult = Label("lblGameOverResult", ui.menuGameOver);
		ui.lblSpeed = Label("lblSpeed");
		ui.lblMoney = Label("lblMoney");
		ui.lblMessage = Label("lblMessage");
		ui.messageAnimator = ui.lblMessage.gameObject.AddComponent<Animator>();
		ui.steeringCtrlBrakeTilt = Panel("steeringCtrlBrakeTilt");
		ui.steeringCtrlBrakeArrows = Panel("steeringCtrlBrakeArrows");
		ui.steeringCtrlArrowLeft = Panel("steeringCtrlArrowLeft");
		ui.steeringCtrlArrowRight = Panel("steeringCtrlArrowRight");

		// One car for each vehicle on the select screen; GameController keeps the selected one.
		game.vehicles = new CarController[] { PoliceCar(), PoliceCar() };

		traffic.vehicles = new TrafficVehicleController[12];
		for (int i = 0; i < traffic.vehicles.Length; i++)
		{
			GameObject car = Body("traffic" + i, TrafficVehicleController.TAG, 2f);
			Make("criminalMark", car);
			Make("back", car, 0f, -2f);
			Make("front", car, 0f, 2f);
			Make("mid", car);
			traffic.vehicles[i] = car.AddComponent<TrafficVehicleController>();
			car.AddComponent<CriminalController>();
		}
	}

	static GameObject Body(string name, string tag, float width)
	{
		GameObject car = Make(name);
		car.tag = tag;
		car.AddComponent<BoxCollider>().size = new Vector3(width, 1.5f, 4.5f);
		car.AddComponent<Rigidbody>();
		return car;
	}

	static CarController PoliceCar()
	{
		GameObject car = Body("police", VehicleController.TAG, 1.6f);
		car.transform.position = new Vector3(TrafficGenerator.lanePositions[2], -7.8f, 0f);
		car.GetComponent<BoxCollider>().isTrigger = true;
		Make("cameraTrack", car, 0f, -6f);
		Lamp("headlights", car, 2f, false);
		Make("effectsAudio", car).AddComponent<AudioSource>();
		sources.Add(Make("policeSirenAudio", car).AddComponent<AudioSource>());
		Lamp("redLight", car);
		Lamp("blueLight", car);
		CarController carController = car.AddComponent<CarController>();
		PoliceController police = car.AddComponent<PoliceController>();
		police.soundCarCrash = new AudioClip();
		police.soundCriminalCrash = new AudioClip();
		if (ai)
		{
			AIController driver = car.AddComponent<AIController>();
			driver.frontLeftRadar = Make("frontLeftRadar", car, -0.9f, 2f).transform;
			driver.frontRightRadar = Make("frontRightRadar", car, 0.9f, 2f).transform;
		}
		return carController;
	}
}
