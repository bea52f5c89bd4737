/*
 * Owns the game's menus, HUD labels and on-screen driving controls. Each Show method activates one
 * menu panel and hides the others, while ClearMenus hides them all and is the only method that
 * shows the pause button. Button callbacks pass pause and resume to GameController.changeState,
 * reload scenes for restart and quit, or toggle the headlights of the controller's car. Touch
 * controls only set public flags and never move the car themselves, so steering code must read
 * rightCtrlDown, leftCtrlDown, gasPressed and brakePressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

	public GameController gameController;

	public GameObject menuStart;
	public GameObject menuPause;
	public GameObject menuGameOver;
	public GameObject menuGameOverBasic;

	public GameObject btnPause;

	public Text lblGameOverTitle;
	public Text lblGameOverResult;
	public Text lblSpeed;
	public Text lblMoney;

	public Text lblMessage;
	public Animator messageAnimator;

	public GameObject steeringCtrlBrakeTilt;
	public GameObject steeringCtrlBrakeArrows;
	public GameObject steeringCtrlArrowLeft;
	public GameObject steeringCtrlArrowRight;

	public bool rightCtrlDown;
	public bool leftCtrlDown;
	public bool gasPressed;
	public bool brakePressed;	

	// Use this for initialization
	void Awake () 
	{
		// Taken from the same GameObject, replacing any reference set in the Inspector; the pause,
		// resume and headlight buttons all go through it.
		gameController = transform.GetComponent<GameController>();	

		lblSpeed.text = "Speed: 0 km/h";
		lblMoney.text = "$0";
	}

	/// <summary>
	/// The two steering layouts are exclusive: arrows with their own brake, or tilt with a separate
	/// brake control.
	/// </summary>
	public void ShowLRSteeringUI()
	{
		steeringCtrlArrowLeft.SetActive(true);
		steeringCtrlArrowRight.SetActive(true);
		steeringCtrlBrakeArrows.SetActive(true);
		steeringCtrlBrakeTilt.SetActive(false);
	}

	public void ShowTiltingSteeringUI()
	{
		steeringCtrlArrowLeft.SetActive(false);
		steeringCtrlArrowRight.SetActive(false);
		steeringCtrlBrakeArrows.SetActive(false);
		steeringCtrlBrakeTilt.SetActive(true);
	}

	public void ShowMessage(string message)
	{
		lblMessage.text = message;
		messageAnimator.SetTrigger("show");
	}

	public void ShowStartMenu()
	{
		menuStart.SetActive(true);		
		btnPause.SetActive(false);
		
		menuGameOver.SetActive(false);
		menuGameOverBasic.SetActive(false);

		menuPause.SetActive(false);
	}

	public void ShowPauseMenu()
	{
		menuStart.SetActive(false);		
		btnPause.SetActive(false);

		menuGameOver.SetActive(false);
		menuGameOverBasic.SetActive(false);

		menuPause.SetActive(true);
	}

	public void ShowGameOverMenuBasic()
	{
		menuStart.SetActive(false);
		btnPause.SetActive(false);
		
		menuGameOver.SetActive(false);
		menuGameOverBasic.SetActive(true);
		
		menuPause.SetActive(false);
	}

	public void ShowGameOverMenu()
	{
		menuStart.SetActive(false);
		btnPause.SetActive(false);

		menuGameOver.SetActive(true);
		menuGameOverBasic.SetActive(false);

		menuPause.SetActive(false);
	}

	public void ClearMenus()
	{
		menuStart.SetActive(false);
		btnPause.SetActive(true);

		menuGameOver.SetActive(false);
		menuGameOverBasic.SetActive(false);
		
		menuPause.SetActive(false);
	}

	public void OnPauseClicked()
	{
		gameController.changeState(GameController.State.PAUSED);
	}

	public void OnRestartClicked()
	{
		// Time.timeScale is global and survives a scene load, so it is set back to 1 before
		// reloading or returning to scene 0.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void OnResumeClicked()
	{
		gameController.changeState(GameController.State.RESUMED);
	}

	public void OnQuitClicked()
	{
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}

	public void OnCtrlRightDown()
	{
		rightCtrlDown = true;
	}
	
	public void OnCtrlRightUp()
	{
		rightCtrlDown = false;
	}

	public void OnCtrlLeftDown()
	{
		leftCtrlDown = true;
	}
	
	public void OnCtrlLeftUp()
	{
		leftCtrlDown = false;
	}

	public void OnGasPedalPressed()
	{
		gasPressed = true;
	}
	
	public void OnBrakePedalPressed()
	{
		brakePressed = true;
	}
	
	/// <summary>
	/// One release event clears both pedals, so holding gas and brake together ends both at once.
	/// </summary>
	public void OnPedalReleased()
	{
		gasPressed = false;
		brakePressed = false;
	}

	public void ToggleHeadlights()
	{
		gameController.carController.ToggleHeadlights();
	}
}
