using UnityEngine;

/// <summary>
/// The criminal hunt: keeps one traffic car marked as the criminal and pays a reward for each
/// one destroyed. Lives on the same object as GameController.
/// </summary>
public class PoliceGameController : MonoBehaviour
{
	public int criminalReward = 1000;
	public int criminalsDestroyed;

	private GameController gameController;
	private UIController uiController;
	private CriminalController criminal;

	void Start()
	{
		gameController = GetComponent<GameController>();
		uiController = GetComponent<UIController>();
		gameController.carController.GetComponent<PoliceController>().SetGameController(this);
	}

	void Update()
	{
		// A criminal removed from the traffic is no longer one.
		if(criminal == null || !criminal.isCriminal)
			MarkNewCriminal();
	}

	public void OnCriminalDestroyed()
	{
		criminalsDestroyed++;
		gameController.earnedMoney += criminalReward;
		uiController.lblMoney.text = "$" + gameController.earnedMoney;
		uiController.ShowMessage("Criminal destroyed! +$" + criminalReward);
		MarkNewCriminal();
	}

	void MarkNewCriminal()
	{
		TrafficVehicleController[] vehicles = gameController.trafficGenerator.vehicles;
		criminal = vehicles[Random.Range(0, vehicles.Length)].GetComponent<CriminalController>();
		criminal.SetCriminal(true);
	}
}
