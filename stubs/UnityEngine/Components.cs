// Plain stand-in for Unity's renderers, materials, ParticleSystem, AudioSource and Rigidbody: they hold state, nothing is drawn, heard or simulated.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;
		Vector3[] _positions = new Vector3[2];

		public int positionCount
		{
			get { return _positions.Length; }
			set { System.Array.Resize(ref _positions, value); }
		}

		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
		public Vector3 GetPosition(int index) { return _positions[index]; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public bool emitting = true;
		public void Clear() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; name = shader.name; }
	}

	// Plays from Play until Stop; a playOnAwake system plays when its object is enabled.
	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		bool _playing;

		public bool isPlaying { get { return _playing; } }
		public bool isStopped { get { return !_playing; } }

		void OnEnable() { if (playOnAwake) Play(); }
		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
		public void Clear() { }
	}

	// Plays from Play until Stop; a playOnAwake source with a clip plays when enabled.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1f;
		bool _playing;

		public bool isPlaying { get { return _playing; } }

		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
		// The clips are blank placeholders, so a one-shot ends at once.
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	// Records the velocity that forces give; bodies are not moved.
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				force /= mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
				force *= Time.fixedDeltaTime;
			velocity += force;
		}

		// As Unity: pushes away from the point lowered by upwardsModifier, weaker with distance when radius > 0.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			float k = explosionRadius > 0f ? Mathf.Clamp01(1f - d.magnitude / explosionRadius) : 1f;
			AddForce(d.normalized * explosionForce * k, mode);
		}
	}
}
