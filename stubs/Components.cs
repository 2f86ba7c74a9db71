// Stand-in for the Unity engine's built-in components: colliders and collisions, audio (printed,
// as a device would sound it) and particle systems (alive while their particles live).
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision
	{
		public Collider collider { get; set; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool playOnAwake = true;

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Debug.Log("sound: " + clip.name + " at volume " + volumeScale * AudioListener.volume);
		}

		public void Stop()
		{
			Debug.Log("sound: " + name + " stops");
		}
	}

	/// <summary>
	/// Emits for duration seconds after it plays (on activation too); each particle lives lifetime
	/// seconds, so the system is alive until a lifetime after emission stops.
	/// </summary>
	public class ParticleSystem : Component
	{
		float duration = 1;
		public float lifetime = 1;
		public bool enableEmission = true;
		bool playing;
		float time;
		float lastEmission;

		internal override void Activate()
		{
			if (live)
				return;
			base.Activate();
			Restart();
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
			{
				system.Restart();
				Debug.Log("particles: " + system.name + " plays");
			}
		}

		void Restart()
		{
			playing = true;
			time = 0;
			lastEmission = float.NegativeInfinity;
		}

		internal override void Tick()
		{
			if (!playing)
				return;
			time += Time.deltaTime;
			if (enableEmission && time <= duration)
				lastEmission = time;
		}

		public bool IsAlive(bool withChildren)
		{
			if (withChildren)
				return GetComponentsInChildren<ParticleSystem>().Any(system => system.IsAlive(false));
			return playing && (enableEmission && time <= duration || time - lastEmission < lifetime);
		}
	}
}
