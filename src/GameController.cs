using UnityEngine;

/// <summary>
/// The game's flow: start menu, pause, resume and game over, with the car picked on the vehicle
/// select screen.
/// </summary>
public class GameController : MonoBehaviour
{
	public enum State
	{
		PAUSED,
		RESUMED
	};

	// Steering type index that selects tilt steering; any other index selects the arrows.
	public static int STEERING_TILT = 0;

	// Set when the game scene is entered from the vehicle select screen.
	public static bool SHOW_START_MENU = true;

	// One car per vehicle on the select screen, in the same order.
	public CarController[] vehicles;

	public CarController carController;
	public TrafficGenerator trafficGenerator;

	// The run's earnings, paid into the player's money at game over.
	public int earnedMoney;

	private UIController uiController;
	private InGameMusicController musicController;
	private PoliceController policeController;

	void Awake()
	{
		uiController = GetComponent<UIController>();
		trafficGenerator = GetComponent<TrafficGenerator>();
		musicController = GetComponent<InGameMusicController>();

		for(int i = 0; i < vehicles.Length; i++)
			vehicles[i].gameObject.SetActive(i == VehicleSelectController.SELECTED_VEHICLE_INDEX);
		carController = vehicles[VehicleSelectController.SELECTED_VEHICLE_INDEX];
		policeController = carController.GetComponent<PoliceController>();

		carController.tiltSteeringEnabled = PrefsHelper.GetSteeringTypeIndex() == STEERING_TILT;
		if(carController.tiltSteeringEnabled)
			uiController.ShowTiltingSteeringUI();
		else
			uiController.ShowLRSteeringUI();

		// Coming from the vehicle select screen, game time stands still until the start menu's
		// play button resumes it; a restart runs at once.
		if(SHOW_START_MENU)
		{
			SHOW_START_MENU = false;
			uiController.ShowStartMenu();
			Time.timeScale = 0;
		}
		else
		{
			changeState(State.RESUMED);
		}
	}

	void Update()
	{
		uiController.lblSpeed.text = "Speed: " + (int)(carController.currentSpeed * 3.6f) + " km/h";
	}

	public void changeState(State state)
	{
		if(state == State.PAUSED)
		{
			Time.timeScale = 0;
			uiController.ShowPauseMenu();
			musicController.Pause();
			policeController.Pause();
		}
		else
		{
			Time.timeScale = 1;
			uiController.ClearMenus();
			if(PrefsHelper.IsMusicOn())
				musicController.Play();
			policeController.Resume();
		}
	}

	public void OnPlayerDestroyed()
	{
		Time.timeScale = 0;
		musicController.Pause();

		PrefsHelper.AddMoney(earnedMoney);
		bool isHighScore = earnedMoney > PrefsHelper.GetHighScore();
		if(isHighScore)
			PrefsHelper.SetHighScore(earnedMoney);
		PrefsHelper.Save();

		uiController.lblGameOverTitle.text = isHighScore ? "New high score!" : "Game over";
		uiController.lblGameOverResult.text = "Earned: $" + earnedMoney + "\nHigh score: $" + PrefsHelper.GetHighScore();
		uiController.ShowGameOverMenu();
	}
}
