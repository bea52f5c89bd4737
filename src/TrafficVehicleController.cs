/*
 * Drives one traffic car along the road in Update and, in FixedUpdate, looks ahead with a raycast
 * to slow down or change lanes. A generator places the car with setLane and one of the two
 * Initialize methods. The generator is told through onVehicleRemoved when the car falls too far
 * behind or ahead of the player, or collides with another traffic or criminal car. Lane changes go
 * through changeState, which picks the next lane index and its world x from
 * TrafficGenerator.lanePositions; UpdatePosition then slides the car sideways until it reaches
 * that x and returns it to NORMAL. Reset clears the per-trip flags so the car can try to overtake
 * again when reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

[RequireComponent (typeof (Rigidbody))]
[RequireComponent (typeof (BoxCollider))]
public class TrafficVehicleController : MonoBehaviour 
{
	public static string TAG = "traffic_vehicle";

	/// <summary>
	/// NORMAL drives straight and is the only state in which the car looks ahead or rolls a random
	/// lane change; the two switching states move it sideways until switchingTargetX is reached.
	/// </summary>
	public enum State
	{
		NORMAL,
		SWITCHING_RIGHT,
		SWITCHING_LEFT
	};

	public VehicleController playerController;
	public TrafficGenerator trafficGenerator;

	public Transform back;
	public Transform front;
	public Transform mid;

	private Transform criminalMark;

	public float lenght;

	public State state;
	/// <summary>
	/// Lane index set by setLane and moved by changeState; CheckLeftSide treats 0 and
	/// CheckRightSide treats 3 as the outermost lanes.
	/// </summary>
	private int currentLane ;
	/// <summary>
	/// World x of the lane being entered, read by UpdatePosition to end the lane change.
	/// </summary>
	private float switchingTargetX;

	public float velocityZ = 10f;

	public bool isCloseOvertaken;
	bool IsInOppositeDirection;

	public bool hitDetected;

	public bool OvertakingEnabled = true;

	/// <summary>
	/// Set after the first successful overtaking switch so the car passes at most once until Reset
	/// clears it.
	/// </summary>
	bool IsLaneSwitched;
	bool IsSpeedAdjusted;

	private float posY = -7.8f;

	void Awake()
	{
		// Each marker is found by child name, and the next line dereferences the result, so the
		// prefab must contain a child called criminalMark.
		criminalMark = transform.FindChild("criminalMark");
		criminalMark.gameObject.SetActive(false);

		back = transform.FindChild("back");
		front = transform.FindChild("front");
		mid = transform.FindChild("mid");

	}

	// Use this for initialization
	void Start () 
	{
		Reset();
	}

	public void InitializeNormalDirection()
	{
		transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		IsInOppositeDirection = false;
		// Only cars driving with the player get the delayed random lane change; oncoming cars
		// never start one from here.
		StartCoroutine(DecideAboutChangingLane());
	}

	public void InitializeOppositeDirection()
	{
		transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		IsInOppositeDirection = true;
	}
	
	IEnumerator DecideAboutChangingLane()
	{
		yield return new WaitForSeconds(1.5f);
		TakeAction();
	}

	/// <summary>
	/// One roll of 0 to 99: 0–9 tries the left lane, 10–19 the right, and 20–99 keeps the lane; a
	/// side is taken only if its check finds it clear.
	/// </summary>
	void TakeAction()
	{
		if(state != State.NORMAL)
			return;
		
		int percentage = Random.Range(0, 100);
		if(percentage >= 0 && percentage < 10)
		{
			if(CheckLeftSide()){
				changeState(State.SWITCHING_LEFT);
			}
		}
		else if(percentage >= 10 && percentage < 20)
		{
			if(CheckRightSide()){
				changeState(State.SWITCHING_RIGHT);
			}
		}
	}

	public void Reset()
	{
		isCloseOvertaken = false;
		IsLaneSwitched = false;
		IsSpeedAdjusted = false;
	}

	// Update is called once per frame
	void Update () 
	{
		UpdatePosition();
	}

	void FixedUpdate()
	{
		DetectOtherVehicles();
	}

	void UpdatePosition()
	{
		float velocityX = 0f;
		if(state == State.SWITCHING_RIGHT)
		{
			if(transform.position.x >= switchingTargetX)
			{
				changeState(State.NORMAL);
			}
			// Sideways speed is a fifth of forward speed, e.g. velocityZ 10 gives 2 units per
			// second toward the target lane.
			velocityX = velocityZ * 0.2f * Time.deltaTime;

		}
		else if(state == State.SWITCHING_LEFT)
		{
			if(transform.position.x <= switchingTargetX) 
			{
				changeState(State.NORMAL);
			}
			velocityX = -velocityZ * 0.2f * Time.deltaTime;
		}

		// Translate works in local space, so a car rotated 180° moves toward world -Z; its sideways
		// step is mirrored back so that it heads for the world lane target.
		transform.Translate(IsInOppositeDirection? -velocityX : velocityX, 0, velocityZ * Time.deltaTime); 

		// Both removals compare world z with the player, so the car is handed back once it is more
		// than backRemovingDistance behind or more than aheadRemovingDistance ahead.
		if(playerController.transform.position.z - transform.position.z > trafficGenerator.backRemovingDistance )
		{
			trafficGenerator.onVehicleRemoved(this);
		}
			
		if(transform.position.z > playerController.transform.position.z + trafficGenerator.aheadRemovingDistance )
		{
			trafficGenerator.onVehicleRemoved(this);
		}
	}

	void DetectOtherVehicles()
	{
		// Looking ahead only in NORMAL keeps a running lane change from being replaced by a new
		// one.
		if(state != State.NORMAL)
			return;
		
		RaycastHit hit;
		// The forward ray uses world z, so oncoming cars, rotated 180°, probe toward -z; it
		// reaches 4 units from the front marker.
		int bodyDirection = IsInOppositeDirection? -1 : 1 ;
		if(Physics.Raycast(front.position, new Vector3(0, 0, bodyDirection), out hit, 4))
		{
			if(OvertakingEnabled)
			{
				if(!IsLaneSwitched)
				{
					// Left is tried before right; a successful switch returns at once and leaves
					// the speed unchanged.
					if(CheckLeftSide())
					{
						changeState(State.SWITCHING_LEFT);
						IsLaneSwitched = true;
						return;
					}
					else if(CheckRightSide())
					{
						changeState(State.SWITCHING_RIGHT);
						IsLaneSwitched = true;
						return;
					}
				}

				// If no switch happens, the car copies the speed of the traffic or criminal car
				// ahead, or drops to 10 behind the player, and keeps that speed after the path
				// clears.
				if(hit.collider.tag == TAG || hit.collider.tag == CriminalController.TAG )
				{
					velocityZ = hit.transform.gameObject.GetComponent<TrafficVehicleController>().velocityZ;
				}
				else if(hit.collider.tag == VehicleController.TAG )
				{
					velocityZ = 10f;
				}

				IsSpeedAdjusted = true;
				hitDetected = true;
			}
			else if(hit.collider.tag == TAG || hit.collider.tag == CriminalController.TAG )
			{
				velocityZ = hit.transform.gameObject.GetComponent<TrafficVehicleController>().velocityZ;
			}

		}
		else
		{
			IsSpeedAdjusted = false;
		}
	}

	bool CheckLeftSide()
	{
		if(currentLane == 0)
			return false; 
		
		// Five rays fan out from the back marker on this side, from forward-diagonal through
		// straight sideways to backward-diagonal, with lengths 3, 2.5, 2, 2.5 and 3; any hit means
		// the lane is blocked.
		if(Physics.Raycast(back.position, new Vector3(-1, 0, 2), 3))
			return false;
		
		if(Physics.Raycast(back.position, new Vector3(-1, 0, 1), 2.5f))
			return false;
		
		if(Physics.Raycast(back.position, new Vector3(-1, 0, 0), 2))
			return false;

		if(Physics.Raycast(back.position, new Vector3(-1, 0, -1), 2.5f))
			return false;
		
		if(Physics.Raycast(back.position, new Vector3(-1, 0, -2), 3))
			return false;

		return true;
	}

	bool CheckRightSide()
	{
		// Mirror of CheckLeftSide for the +x side.
		if(currentLane == 3)
			return false;

		if(Physics.Raycast(back.position, new Vector3(1, 0, 2), 3))
			return false;
		
		if(Physics.Raycast(back.position, new Vector3(1, 0, 1), 2.5f))
			return false;
		
		if(Physics.Raycast(back.position, new Vector3(1, 0, 0), 2))
			return false;

		if(Physics.Raycast(back.position, new Vector3(1, 0, -1), 2.5f))
			return false;
		
		if(Physics.Raycast(back.position, new Vector3(1, 0, -2), 3))
			return false;
		
		return true;
	}

	void OnCollisionEnter(Collision collision) 
	{
		// A hit from another traffic or criminal car removes this car, but only while the other
		// object is still active.
		if(collision.gameObject.tag == TAG || collision.gameObject.tag == CriminalController.TAG)
		{
			if(collision.gameObject.activeSelf)
				trafficGenerator.onVehicleRemoved(this);
		}
	}

	public void setLane(int lane ,float xPosition)
	{
		Vector3 pos = transform.position;
		pos.x = xPosition;
		// Height is forced to the fixed road level, whatever y the car had.
		pos.y = posY;
		transform.position = pos;
		currentLane = lane;
	}

	private void changeState(State state)
	{
		this.state = state;
		switch(this.state)
		{
			case State.NORMAL :
				hitDetected = false;
				break;
			case State.SWITCHING_LEFT :
				// The clamp keeps the index inside lanePositions even if a switch is asked for at
				// an edge, before the target x is read.
				currentLane = Mathf.Clamp(currentLane -1 , 0, TrafficGenerator.lanePositions.Length -1 );
				switchingTargetX = TrafficGenerator.lanePositions[currentLane];
				break;
			case State.SWITCHING_RIGHT :
				currentLane = Mathf.Clamp(currentLane +1 , 0, TrafficGenerator.lanePositions.Length -1 );
				switchingTargetX = TrafficGenerator.lanePositions[currentLane];
				break;
		}		
	}

	public string ToString()
	{
		return 	"name=" + name + ", tag=" + tag +
				", state=" + state +
				", IsSpeedAdjusted=" + IsSpeedAdjusted +
				", IsLaneSwitched=" + IsLaneSwitched +
				", position=" + transform.position +
				", speed=" + velocityZ;
	}

	/// <summary>
	/// Draws a 22-unit red debug line along z through the car, half a unit above road level.
	/// </summary>
	public void DrawLine()
	{
		Vector3 pos1 = transform.position;
		pos1.y = posY + 0.5f;
		pos1.z -= 11;

		Vector3 pos2 = transform.position;
		pos2.y = posY + 0.5f;
		pos2.z += 11;

		Debug.Log(pos1 + "----" + pos2);

		Debug.DrawLine(pos1, pos2, Color.red);
	}
}
