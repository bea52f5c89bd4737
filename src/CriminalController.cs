/*
 * Flags a traffic vehicle as criminal or not, showing or hiding its child marker and swapping its
 * tag to match.
 */
using UnityEngine;

[RequireComponent(typeof(TrafficVehicleController))]
public class CriminalController : MonoBehaviour
{
	public static string TAG = "criminal_vehicle";

	public bool isCriminal;
	Transform criminalMark;
	TrafficVehicleController trafficVehicleController;

	void Awake ()
	{
		trafficVehicleController = transform.GetComponent<TrafficVehicleController> ();
		criminalMark = transform.FindChild ("criminalMark");
	}

	public void SetCriminal(bool isCriminal){
		this.isCriminal = isCriminal;
		// The marker is looked up in Awake, so a child named criminalMark must exist before this
		// is called.
		criminalMark.gameObject.SetActive (isCriminal);
		if (isCriminal) {
			gameObject.tag = TAG;
		} else {
			gameObject.tag = TrafficVehicleController.TAG;
		}
	}

}
