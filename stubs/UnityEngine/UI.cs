// A stand-in for the Unity engine's UI: the values that the host prints.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}
}
