using UnityEngine;

// Terrain part script. It holds the start and end point GameObjects
public class TerrainPart : MonoBehaviour 
{
	public GameObject startPoint;
	public GameObject endPoint;

	/// <summary>
	/// Positive only while the end point lies further along z than the start point.
	/// </summary>
	public float Length()
	{
		return endPoint.transform.position.z - startPoint.transform.position.z;
	}

	public float GetEndPositionZ()
	{
		return endPoint.transform.position.z;
	}

	public float GetStartPositionZ()
	{
		return startPoint.transform.position.z;
	}
}
