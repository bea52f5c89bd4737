using UnityEngine;

public class ItemRotator : MonoBehaviour {
	public float speed = 35;
	// Update is called once per frame
	void Update () {
		// Scaling by frame time gives speed in degrees per second around the vertical axis.
		transform.Rotate (Vector3.up * Time.deltaTime * speed);	
	}
}
