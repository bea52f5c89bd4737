// A stand-in for the Unity engine: sound, lights, particles and animation keep their state only; nothing is heard or drawn.
namespace UnityEngine
{
	public class AudioClip { }

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop;
		public AudioClip clip;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Light : Component
	{
		public float intensity = 1f;
	}

	public class ParticleSystem : Component
	{
		public void Emit(int count) { }
	}

	public class Animator : Component
	{
		public void SetTrigger(string name) { }
	}
}
