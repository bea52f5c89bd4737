using UnityEngine;

// The engine's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the example host as a user would, with a prefs file of the test's own.
static class Scene
{
	public static string prefsFile = Path.Combine(Path.GetTempPath(), "playerprefs-tests");

	public static void FreshPrefs()
	{
		File.Delete(prefsFile);
		PlayerPrefs.Open(prefsFile);
	}

	public static void Start(bool ai = false)
	{
		FreshPrefs();
		Time.timeScale = 1f;
		Input.acceleration = new Vector3();
		AmbientController.IS_NIGHT = false;
		Host.ai = ai;
		Host.Start();
	}

	// The game scene with the first car, started from its menu.
	public static CarController Play(bool ai = false)
	{
		Start(ai);
		Host.Run("vehicleSelect OnNextClicked");
		Host.Run("game OnResumeClicked");
		return Host.game.carController;
	}

	public static UIController UI => Host.game.GetComponent<UIController>();
	public static TrafficVehicleController[] Traffic => Host.game.trafficGenerator.vehicles;

	// Parks all traffic far ahead so that only the cars a test puts on the road meet the player.
	public static void ClearRoad()
	{
		Host.game.trafficGenerator.aheadRemovingDistance = 10000f;
		for (int i = 0; i < Traffic.Length; i++)
			Put(Traffic[i], 3, 1000f + 10f * i, 10f);
	}

	public static void Put(TrafficVehicleController vehicle, int lane, float z, float speed, bool opposite = false)
	{
		if (opposite)
			vehicle.InitializeOppositeDirection();
		else
			vehicle.InitializeNormalDirection();
		vehicle.setLane(lane, TrafficGenerator.lanePositions[lane]);
		vehicle.transform.position = new Vector3(TrafficGenerator.lanePositions[lane], -7.8f, z);
		vehicle.velocityZ = speed;
	}

	public static bool Active(string name) => GameObject.Find(name) != null;
}
