using UnityEngine;

/// <summary>
/// The player's car: drives along +z at currentSpeed (m/s), steered across the road by the
/// UIController flags or, with tilt steering, by the device tilt.
/// </summary>
public class CarController : VehicleController
{
	public enum State
	{
		NORMAL,
		DESTROYED
	};

	public State state = State.NORMAL;

	public bool tiltSteeringEnabled;

	public float acceleration = 6f;
	public float maxSpeed = 20f;
	public float steeringSpeed = 6f;
	public float roadLeftX;
	public float roadRightX;

	private float brakeDeceleration = -12f;
	private Transform headlights;
	private UIController uiController;

	void Awake()
	{
		cameraTrack = transform.FindChild("cameraTrack");
		headlights = transform.FindChild("headlights");

		// The road's edges are the centres of the outer lanes.
		roadLeftX = TrafficGenerator.lanePositions[0];
		roadRightX = TrafficGenerator.lanePositions[TrafficGenerator.lanePositions.Length - 1];
	}

	void Start()
	{
		uiController = GameObject.Find("game").GetComponent<UIController>();
	}

	void Update()
	{
		if(state == State.DESTROYED)
		{
			currentSpeed = 0f;
			return;
		}

		if(uiController.brakePressed)
			currentSpeed += brakeDeceleration * Time.deltaTime;
		else if(uiController.gasPressed)
			currentSpeed += acceleration * Time.deltaTime;
		currentSpeed = Mathf.Clamp(currentSpeed, 0f, maxSpeed);

		float steering;
		if(tiltSteeringEnabled)
			steering = Input.acceleration.x;
		else
			steering = (uiController.rightCtrlDown ? 1f : 0f) - (uiController.leftCtrlDown ? 1f : 0f);

		Vector3 pos = transform.position;
		pos.x = Mathf.Clamp(pos.x + steering * steeringSpeed * Time.deltaTime, roadLeftX, roadRightX);
		pos.z += currentSpeed * Time.deltaTime;
		transform.position = pos;
	}

	public void SetBrakeDeceleration(float deceleration)
	{
		brakeDeceleration = deceleration;
	}

	public Transform GetCameraTrack()
	{
		return cameraTrack;
	}

	public void ToggleHeadlights()
	{
		headlights.gameObject.SetActive(!headlights.gameObject.activeSelf);
	}
}
