/*
 * Base for the player car: its tag, current speed and camera follow point.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour 
{
	public static string TAG = "player_vehicle";

	protected Transform cameraTrack;

	public float currentSpeed;


	public Vector3 GetCameraTrackPosition()
	{
		return cameraTrack.position;
	}
}
