/*
 * Runs the player's police car: siren lights and sound, and what happens on a trigger collision.
 * Awake caches the car, lights, audio sources and a scene-wide impact emitter. SetGameController
 * must be called before any collision because the crash paths call into both game controllers.
 * TogglePoliceSiren flips isSirenOn, which Update reads to pulse the lights and Resume reads to
 * restart the siren. Touching a criminal-tagged object removes that vehicle and reports it;
 * touching a traffic car, or anything at all while criminalCrashingEnabled is false, destroys the
 * player car.
 */
using UnityEngine;

[RequireComponent(typeof(CarController))]
public class PoliceController : MonoBehaviour 
{
	public AudioClip soundCarCrash;
	public AudioClip soundCriminalCrash;

	public float policeLightsSpeed = 2.0f;
	public float maxPoliceLightsIntensitiy = 0.7f;

	public bool criminalCrashingEnabled = true;

	private Light lightBlue;
	private Light lightRed;
	private AudioSource sirenAudio;
	private bool isSirenOn;

	private CarController carController;
	private ParticleSystem impactEmitter;
	private AudioSource effectsAudio;
	private GameController gameController;
	private PoliceGameController policeGameController;

	void Awake()
	{	
		carController = transform.GetComponent<CarController>();
		// The emitter is looked up by name across the whole scene rather than under this car, and
		// it is moved to each impact point before emitting.
		impactEmitter = GameObject.Find("impactEmitter").GetComponent<ParticleSystem>();
		effectsAudio = transform.FindChild("effectsAudio").GetComponent<AudioSource>();

		// Lights
		lightRed = transform.FindChild("redLight").GetComponent<Light>();
		lightBlue = transform.FindChild("blueLight").GetComponent<Light>();
		lightRed.gameObject.SetActive(false);
		// The lights start hidden to match isSirenOn, which starts false.
		lightBlue.gameObject.SetActive(false);

		// Sound
		sirenAudio = transform.FindChild("policeSirenAudio").GetComponent<AudioSource>();
	}

	public void SetGameController(PoliceGameController gc)
	{
		policeGameController = gc;
		// The GameController is expected on the same GameObject as gc.
		gameController = gc.transform.GetComponent<GameController>();
	}

	public void TogglePoliceSiren()
	{
		isSirenOn = !isSirenOn;
		if(isSirenOn)
		{
			lightBlue.gameObject.SetActive(true);
			lightRed.gameObject.SetActive(true);
			sirenAudio.Play();
		}
		else
		{
			lightBlue.gameObject.SetActive(false);
			lightRed.gameObject.SetActive(false);
			sirenAudio.Stop();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(criminalCrashingEnabled)
		{
			if (other.tag == CriminalController.TAG)
			{
				// Criminal
				impactEmitter.transform.position = other.transform.position;
				impactEmitter.Emit(10);
				effectsAudio.audio.PlayOneShot(soundCriminalCrash);
				
				gameController.trafficGenerator.onVehicleRemoved(other.transform.GetComponent<TrafficVehicleController>());
				policeGameController.OnCriminalDestroyed();
			}
			else if (other.tag == TrafficVehicleController.TAG)
			{
				// Normal car
				DestroyAndFollow();
			}
		}
		else
		{
			DestroyAndFollow();
		}
	}

	public void DestroyAndFollow()
	{
		carController.GetCameraTrack().parent = null;
		Vector3 pos = transform.position;
		pos.z += 2.0f;
		impactEmitter.transform.position = pos;
		impactEmitter.Emit(50);
		carController.state = CarController.State.DESTROYED;
		effectsAudio.audio.PlayOneShot(soundCarCrash);
		// Pause only stops the siren audio and leaves isSirenOn set, so Update keeps pulsing the
		// lights and Resume restarts the sound.
		Pause();
		
		gameController.OnPlayerDestroyed();
	}
	
	public void DestroyAndStop()
	{
		Vector3 pos = transform.position;
		pos.z += 2.0f;
		impactEmitter.transform.position = pos;
		impactEmitter.Emit(50);
		carController.state = CarController.State.DESTROYED;
		effectsAudio.audio.PlayOneShot(soundCarCrash);
		Pause();

		gameController.OnPlayerDestroyed();
	}

	void Update()
	{
		if(isSirenOn)
		{
			lightRed.intensity = maxPoliceLightsIntensitiy * Mathf.Abs(Mathf.Sin(Time.time * policeLightsSpeed));
			// The 1.57 offset is about a quarter turn, so blue is dark when red peaks. With speed
			// 2 at Time.time 0.785, red is 0.7 and blue is near 0.
			lightBlue.intensity = maxPoliceLightsIntensitiy * Mathf.Abs(Mathf.Sin(Time.time * policeLightsSpeed + 1.57f));
		}
	}

	public void Pause()
	{
		sirenAudio.Stop();
	}

	public void Resume()
	{
		if(isSirenOn)
		{
			sirenAudio.Play();
		}
	}
}
