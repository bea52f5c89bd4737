using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the car each frame by setting the input flags held by UIController.
/// </summary>
public class AIController : MonoBehaviour {

	public Transform frontLeftRadar;
	public Transform frontRightRadar;
	
	private CarController carController;
	private UIController uiController;

	private enum SteeringDirection {
		LEFT, RIGHT, NEUTRAL
	};

	public static string TAG = "ai_driver";
	private SteeringDirection steeringDirection = SteeringDirection.NEUTRAL;

	// Use this for initialization
	void Start () {
		carController = transform.GetComponent<CarController>();
		carController.tiltSteeringEnabled = false;
		carController.SetBrakeDeceleration(-20f);
		// Needs a scene object named "game" with a UIController, or this line throws.
		uiController = GameObject.Find("game").GetComponent<UIController>();
		tag = TAG;
	}
	
	// Update is called once per frame
	void Update () {
		uiController.gasPressed = true;
		int raycastX = 1;
		Debug.DrawRay(frontLeftRadar.position, new Vector3(0f, 0f, raycastX * 6f), Color.green);
		Debug.DrawRay(frontRightRadar.position, new Vector3(0f, 0f, raycastX * 6f), Color.green);
		RaycastHit hit;
		// Rays point along world +z, not the car's own forward, and reach 6 m. If the left ray
		// hits, the right one is not cast.
		if(Physics.Raycast(frontLeftRadar.position, new Vector3(0f, 0f, raycastX), out hit, 6f) ||
			Physics.Raycast(frontRightRadar.position, new Vector3(0f, 0f, raycastX), out hit, 6f)){
			// Gas and brake are cut first; gas is turned back on when a free lane is found, and the
			// brake when none is, so the two are never down together.
			uiController.gasPressed = false;
			uiController.brakePressed = false;
			// NEUTRAL is caught here, so with no earlier turn the left lane is tried first.
			if(steeringDirection == SteeringDirection.LEFT || steeringDirection == SteeringDirection.NEUTRAL){
				if(CheckLeftSide()){
					// The opposite flag is cleared first, so this script never leaves both
					// steering flags down.
					uiController.rightCtrlDown = false;
					uiController.leftCtrlDown = true;
					uiController.gasPressed = true;
					steeringDirection = SteeringDirection.LEFT;
				}
				else if(CheckRightSide()){
					uiController.leftCtrlDown = false;
					uiController.rightCtrlDown = true;
					uiController.gasPressed = true;
					steeringDirection = SteeringDirection.RIGHT;
				}
				else{
					uiController.brakePressed = true;
					steeringDirection = SteeringDirection.NEUTRAL;
				}
			}
			else if(steeringDirection == SteeringDirection.RIGHT || steeringDirection == SteeringDirection.NEUTRAL){
				if(CheckRightSide()){
					uiController.leftCtrlDown = false;
					uiController.rightCtrlDown = true;
					uiController.gasPressed = true;
					steeringDirection = SteeringDirection.RIGHT;
				}
				else if(CheckLeftSide()){
					uiController.rightCtrlDown = false;
					uiController.leftCtrlDown = true;
					uiController.gasPressed = true;
					steeringDirection = SteeringDirection.LEFT;
				}
				else{
					uiController.brakePressed = true;
					steeringDirection = SteeringDirection.NEUTRAL;
				}
			}
			else{
				uiController.brakePressed = true;
				steeringDirection = SteeringDirection.NEUTRAL;
			}
		}else{
			uiController.brakePressed = false;
			uiController.leftCtrlDown = false;
			uiController.rightCtrlDown = false;
			uiController.gasPressed = true;
			steeringDirection = SteeringDirection.NEUTRAL;
		}
	}

	bool CheckLeftSide(){
		//Edge of the left side of the road
		if(Mathf.Abs(transform.position.x - carController.roadLeftX) < 0.75f){
			return false;
		}
		else{
			//Raycast direction, the same as in front radar above
			int raycastX = 1;
			Debug.DrawRay(frontLeftRadar.position, new Vector3(-1f, 0f, 2f) * 5f, Color.red);
			Debug.DrawRay(frontLeftRadar.position, new Vector3(-1f, 0f, 1f) * 3.5f, Color.red);
			Debug.DrawRay(frontLeftRadar.position, new Vector3(-1f, 0f, 0f) * 3.5f, Color.red);
			Debug.DrawRay(frontLeftRadar.position, new Vector3(-1f, 0f, -1f) * 3.5f, Color.red);
			Debug.DrawRay(frontLeftRadar.position, new Vector3(-1f, 0f, -2f) * 3.5f, Color.red);
			//Front-left-slant head side radar. Checks for opponents up to 5m in front, only taken into account at higher speed, so AI can prepare for turning
			if(Physics.Raycast(frontLeftRadar.position, new Vector3(-raycastX, 0f, 2f), 5f) &&
				carController.currentSpeed > 15f){
				return false;
			}
			//Front-left-slant side radar. Checks first 2.5m
			else if(Physics.Raycast(frontLeftRadar.position, new Vector3(-raycastX, 0f, 1f), 2.5f)){
				return false;
			}
			//Front-left-side radar. Checks first 2m
			else if(Physics.Raycast(frontLeftRadar.position, new Vector3(-raycastX, 0f, 0f), 2f)){
				return false;
			}
			//Back-left-slant side radar. First 2.5m
			else if(Physics.Raycast(frontLeftRadar.position, new Vector3(-raycastX, 0f, -1f), 2.5f)){
				return false;
			}
			//Back-left-bottom-side radar. First 3m
			else if(Physics.Raycast(frontLeftRadar.position, new Vector3(-raycastX, 0f, -2f), 3f)){
				return false;
			}
			//No object detected. We can change lane to the left
			else{
				return true;
			}	
		}
	}

	//Similar to the CheckLeftSide but with slight modifications
	bool CheckRightSide(){
		// Mirror of CheckLeftSide, using frontRightRadar and roadRightX.
		if(Mathf.Abs(transform.position.x - carController.roadRightX) < 0.75f){
			return false;
		}
		else{
			Debug.DrawRay(frontRightRadar.position, new Vector3(1f, 0f, 2f) * 5f, Color.red);
			Debug.DrawRay(frontRightRadar.position, new Vector3(1f, 0f, 1f) * 3.5f, Color.red);
			Debug.DrawRay(frontRightRadar.position, new Vector3(1f, 0f, 0f) * 3.5f, Color.red);
			Debug.DrawRay(frontRightRadar.position, new Vector3(1f, 0f, -1f) * 3.5f, Color.red);
			Debug.DrawRay(frontRightRadar.position, new Vector3(1f, 0f, -2f) * 3.5f, Color.red);
			int raycastX = 1;
			if(Physics.Raycast(frontRightRadar.position, new Vector3(raycastX, 0f, 2f), 5f) && 
				carController.currentSpeed > 15f){
				return false;
			}
			else if(Physics.Raycast(frontRightRadar.position, new Vector3(raycastX, 0f, 1f), 2.5f)){
				return false;
			}
			else if(Physics.Raycast(frontRightRadar.position, new Vector3(raycastX, 0f, 0f), 2f)){
				return false;
			}
			else if(Physics.Raycast(frontRightRadar.position, new Vector3(raycastX, 0f, -1f), 2.5f)){
				return false;
			}
			else if(Physics.Raycast(frontRightRadar.position, new Vector3(raycastX, 0f, -2f), 3f)){
				return false;
			}
			else{
				return true;
			}	
		}
	}
}
