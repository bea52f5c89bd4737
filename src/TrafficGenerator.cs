using UnityEngine;

/// <summary>
/// Keeps the scene's pool of traffic cars around the player: each is placed in a lane ahead,
/// and placed again once it is removed.
/// </summary>
public class TrafficGenerator : MonoBehaviour
{
	// Lane centres, lowest x first. Lanes 0 and 1 drive the opposite way.
	public static float[] lanePositions = {-4.5f, -1.5f, 1.5f, 4.5f};

	public float backRemovingDistance = 20f;
	public float aheadRemovingDistance = 150f;

	public float minSpeed = 7f;
	public float maxSpeed = 13f;

	public TrafficVehicleController[] vehicles;

	private VehicleController player;

	void Start()
	{
		player = GetComponent<GameController>().carController;
		for(int i = 0; i < vehicles.Length; i++)
			Place(vehicles[i], 30f + i * (aheadRemovingDistance - 30f) / vehicles.Length);
	}

	void Update()
	{
		foreach(TrafficVehicleController vehicle in vehicles)
		{
			if(!vehicle.gameObject.activeSelf)
			{
				vehicle.gameObject.SetActive(true);
				Place(vehicle, Random.Range(aheadRemovingDistance * 0.5f, aheadRemovingDistance * 0.9f));
			}
		}
	}

	/// <summary>
	/// The car leaves the road until the next Update places it again.
	/// </summary>
	public void onVehicleRemoved(TrafficVehicleController vehicle)
	{
		vehicle.GetComponent<CriminalController>().SetCriminal(false);
		vehicle.gameObject.SetActive(false);
	}

	void Place(TrafficVehicleController vehicle, float distanceAhead)
	{
		int lane = Random.Range(0, lanePositions.Length);
		vehicle.setLane(lane, lanePositions[lane]);
		Vector3 pos = vehicle.transform.position;
		pos.z = player.transform.position.z + distanceAhead;
		vehicle.transform.position = pos;

		vehicle.state = TrafficVehicleController.State.NORMAL;
		vehicle.velocityZ = Random.Range(minSpeed, maxSpeed);
		vehicle.playerController = player;
		vehicle.trafficGenerator = this;

		if(lane >= lanePositions.Length / 2)
			vehicle.InitializeNormalDirection();
		else
			vehicle.InitializeOppositeDirection();
		vehicle.Reset();
	}
}
