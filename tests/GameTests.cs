/*
 * Plays the game end to end. Each test sets up through Scene with fresh prefs, drives the game
 * with Host.Run command strings such as "game OnGasPedalPressed" and advances time with Host.Wait.
 * It then checks car state, positions, UI labels and saved prefs. Scene.ClearRoad first parks all
 * traffic far ahead, and Scene.Put then places chosen vehicles by lane index, z and speed, so each
 * scenario meets only the cars it sets.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void ArrowsDriveTheCarWithinTheRoad()
	{
		CarController car = Scene.Play();
		Scene.ClearRoad();
		Host.Run("game OnGasPedalPressed");
		Host.Wait(2f);
		// From rest, 2 s of gas should give a speed near 12 and, under steady acceleration, a
		// distance near half of speed times time, 12 × 2 / 2 = 12; the ranges allow for that.
		Assert.InRange(car.currentSpeed, 11f, 13f);
		Assert.InRange(car.transform.position.z, 10f, 14f);
		// The label shows the speed times 3.6, truncated: a speed of 12 gives 43.2, shown as
		// "Speed: 43 km/h".
		Assert.Equal("Speed: " + (int)(car.currentSpeed * 3.6f) + " km/h", Scene.UI.lblSpeed.text);

		Host.Run("game OnCtrlRightDown");
		Host.Wait(1f);
		// Exact equality: after a second of holding right, the car rests on lane 3's x, not just
		// near it.
		Assert.Equal(TrafficGenerator.lanePositions[3], car.transform.position.x);
		Host.Run("game OnCtrlRightUp");
		Host.Run("game OnCtrlLeftDown");
		Host.Wait(0.5f);
		// Half a second of left leaves the car partway across, between x = 1 and 2.
		Assert.InRange(car.transform.position.x, 1f, 2f);

		float speed = car.currentSpeed;
		Host.Run("game OnBrakePedalPressed");
		Host.Wait(0.5f);
		Assert.True(car.currentSpeed < speed - 5f);
	}

	[Fact]
	public void TiltSteersWhenTheSettingChoosesIt()
	{
		Scene.Start();
		// Steering index 0, stored before the game scene starts, picks tilt, so the tilt brake
		// control shows instead of the arrows.
		PrefsHelper.SetSteeringTypeIndex(0);
		Host.Run("vehicleSelect OnNextClicked");
		Host.Run("game OnResumeClicked");
		Assert.True(Scene.Active("steeringCtrlBrakeTilt"));
		Assert.False(Scene.Active("steeringCtrlArrowLeft"));
		Scene.ClearRoad();
		Host.Run("tilt -0.5");
		Host.Wait(0.5f);
		Assert.InRange(Host.game.carController.transform.position.x, -0.1f, 0.1f);
	}

	[Fact]
	public void TheAIDriverDrivesOnChangesLaneAndBrakesWhenBoxedIn()
	{
		// true turns on the AI driver, so the car speeds up without any gas command.
		CarController car = Scene.Play(true);
		Scene.ClearRoad();
		Host.Wait(1f);
		Assert.True(car.currentSpeed > 5f);

		// A stopped car 7 ahead in lane 2 should, within 0.1 s, make the AI hold left and move the
		// car below x = 1.4.
		Scene.Put(Scene.Traffic[0], 2, car.transform.position.z + 7f, 0f);
		Host.Wait(0.1f);
		Assert.True(Scene.UI.leftCtrlDown);
		Assert.True(car.transform.position.x < 1.4f);

		// Stopped cars 2 ahead in lanes 1 and 3 leave no lane to change into, so the AI must brake
		// instead.
		Scene.Put(Scene.Traffic[1], 1, car.transform.position.z + 2f, 0f);
		Scene.Put(Scene.Traffic[2], 3, car.transform.position.z + 2f, 0f);
		Host.Wait(0.1f);
		Assert.True(Scene.UI.brakePressed);
	}

	[Fact]
	public void TrafficKeepsItsLanesOvertakesMatchesSpeedAndIsRecycled()
	{
		Scene.Play();
		foreach (TrafficVehicleController vehicle in Scene.Traffic)
		{
			// IndexOf uses exact float equality, so this also checks that each spawned vehicle
			// sits exactly on a lane position.
			int lane = Array.IndexOf(TrafficGenerator.lanePositions, vehicle.transform.position.x);
			Assert.InRange(lane, 0, 3);
			// Lanes 0 and 1 drive the opposite way.
			Assert.Equal(lane < 2, (vehicle.transform.rotation * new Vector3(0f, 0f, 1f)).z < 0f);
		}

		Scene.ClearRoad();
		TrafficVehicleController[] cars = Scene.Traffic;
		// cars[1] is 5.5 behind cars[0] in lane 2 at twice its speed, so within 0.04 s it should
		// start switching left.
		Scene.Put(cars[0], 2, 50f, 5f);
		Scene.Put(cars[1], 2, 44.5f, 10f);
		// Oncoming cars move toward smaller z, so cars[3] at 86 is behind cars[2] at 80 and
		// closing at 10 against 5.
		Scene.Put(cars[2], 0, 80f, 5f, true);
		Scene.Put(cars[3], 0, 86f, 10f, true);
		// cars[7] beside cars[3] leaves it no lane to overtake into, so it matches speed.
		Scene.Put(cars[7], 1, 86f, 10f, true);
		Scene.Put(cars[4], 3, -30f, 10f);
		Scene.Put(cars[5], 3, 120f, 10f);
		// cars[6] goes on: at speed 10 for 0.04 s it moves 0.4, to about 122.4.
		Scene.Put(cars[6], 3, 122f, 10f);
		Host.Wait(0.04f);
		Assert.Equal(TrafficVehicleController.State.SWITCHING_LEFT, cars[1].state);
		Assert.Equal(5f, cars[3].velocityZ);
		Assert.True(cars[4].transform.position.z > 1000f);
		// Of two crashing cars, one is removed.
		Assert.True(cars[5].transform.position.z > 1000f);
		Assert.InRange(cars[6].transform.position.z, 122f, 123f);

		// A car driving the opposite way overtakes into the lane it heads for.
		Scene.Put(cars[8], 1, 400f, 10f, true);
		// Moving toward smaller z, cars[9] at 394 is 6 ahead of cars[8] in its direction of
		// travel.
		Scene.Put(cars[9], 1, 394f, 10f, true);
		Host.Wait(2f);
		Assert.InRange(cars[8].transform.position.x, -4.7f, -4.5f);
	}

	[Fact]
	public void RammingTheCriminalPaysAndMarksANewOne()
	{
		CarController car = Scene.Play();
		Scene.ClearRoad();
		TrafficVehicleController criminal = Scene.Traffic.Single(v => v.tag == CriminalController.TAG);
		Scene.Put(criminal, 2, 3f, 10f);
		Host.Run("wait 0.02");
		// The criminal 3 ahead is rammed within 0.02 s, counting one kill and paying 1000, shown
		// as "$1000".
		Assert.Equal(1, Host.game.GetComponent<PoliceGameController>().criminalsDestroyed);
		Assert.Equal(1000, Host.game.earnedMoney);
		Assert.Equal("$1000", Scene.UI.lblMoney.text);
		Assert.StartsWith("Criminal destroyed!", Scene.UI.lblMessage.text);
		Assert.True(criminal.transform.position.z > 1000f);
		// A criminal is still marked afterwards: exactly one vehicle carries the tag.
		Assert.Single(Scene.Traffic, v => v.tag == CriminalController.TAG);
		Assert.Equal(CarController.State.NORMAL, car.state);
	}

	[Fact]
	public void CrashingIntoTrafficEndsTheGameAndSavesTheEarnings()
	{
		CarController car = Scene.Play();
		Scene.ClearRoad();
		// Stored 100 plus the 500 earned should be saved as 600, and 500 becomes the high score,
		// as none is stored yet.
		PrefsHelper.SetMoney(100);
		Host.game.earnedMoney = 500;
		Scene.Put(Scene.Traffic.First(v => v.tag != CriminalController.TAG), 2, 3f, 10f);
		Host.Wait(0.02f);
		Assert.Equal(CarController.State.DESTROYED, car.state);
		Assert.Null(car.GetCameraTrack().parent);
		Assert.True(Scene.Active("menuGameOver"));
		Assert.Equal("Earned: $500\nHigh score: $500", Scene.UI.lblGameOverResult.text);

		// Reopening the prefs file checks that the values reached the file, not only memory.
		PlayerPrefs.Open(Scene.prefsFile);
		Assert.Equal(600, PrefsHelper.GetMoney());
		Assert.Equal(500, PrefsHelper.GetHighScore());
	}

	[Fact]
	public void SirenAndLightsToggleAndPauseWithTheGame()
	{
		CarController car = Scene.Play();
		AudioSource siren = car.transform.FindChild("policeSirenAudio").GetComponent<AudioSource>();
		Host.Run("police TogglePoliceSiren");
		Assert.True(siren.isPlaying);
		Assert.True(Scene.Active("redLight") && Scene.Active("blueLight"));
		Host.Run("game OnPauseClicked");
		Assert.False(siren.isPlaying);
		Host.Run("game OnResumeClicked");
		Assert.True(siren.isPlaying);
		Host.Run("police TogglePoliceSiren");
		Assert.False(siren.isPlaying);
		Assert.False(Scene.Active("redLight") || Scene.Active("blueLight"));
	}

	[Fact]
	public void StartPauseResumeRestartAndQuit()
	{
		Scene.Start();
		Host.Run("vehicleSelect OnNextClicked");
		Assert.True(Scene.Active("menuStart"));
		Host.Run("game OnGasPedalPressed");
		Host.Wait(1f);
		// Before Resume the start menu is up, so a second of gas leaves the car at z = 0.
		Assert.Equal(0f, Host.game.carController.transform.position.z);

		Host.Run("game OnResumeClicked");
		Assert.False(Scene.Active("menuStart"));
		Assert.True(Scene.Active("btnPause"));
		Host.Run("game OnPauseClicked");
		Assert.True(Scene.Active("menuPause"));
		Assert.Equal(0f, Time.timeScale);

		GameController before = Host.game;
		Host.Run("game OnRestartClicked");
		// Restart builds a new game controller, sets timeScale back to 1 and skips the start menu.
		Assert.NotSame(before, Host.game);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Scene.Active("menuStart"));

		Host.Run("game OnQuitClicked");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Scene.Active("vehicleSelect"));
	}

	[Fact]
	public void HeadlightsToggleAndComeOnAtNight()
	{
		Scene.Play();
		Host.Run("game ToggleHeadlights");
		Assert.True(Scene.Active("headlights"));
		Host.Run("game ToggleHeadlights");
		Assert.False(Scene.Active("headlights"));

		Scene.Start();
		Host.Run("vehicleSelect OnNightDayClicked true");
		Assert.True(Scene.Active("headlights"));
		Assert.False(Scene.Active("sun"));
	}

	[Fact]
	public void MusicPlaysWithTheGameUnlessItIsOff()
	{
		Scene.Play();
		AudioSource music = Host.game.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.NotNull(music.clip);
		Host.Run("game OnPauseClicked");
		Assert.False(music.isPlaying);

		Scene.Start();
		// With music off in prefs, the new game's audio source stays silent.
		PrefsHelper.SetMusicOn(false);
		Host.Run("vehicleSelect OnNextClicked");
		Host.Run("game OnResumeClicked");
		Assert.False(Host.game.GetComponent<AudioSource>().isPlaying);
	}
}
