using UnityEngine;

/// <summary>
/// Day or night, as chosen on the vehicle select screen.
/// </summary>
public class AmbientController : MonoBehaviour
{
	public static bool IS_NIGHT = false;

	public Light sun;

	void Start()
	{
		if(IS_NIGHT)
		{
			sun.gameObject.SetActive(false);
			GetComponent<GameController>().carController.ToggleHeadlights();
		}
	}
}
