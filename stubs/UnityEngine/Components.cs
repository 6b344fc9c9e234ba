// Plain stand-in for Unity's renderers, materials, ParticleSystem, AudioSource and Rigidbody: they hold state, nothing is drawn, heard or simulated.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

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

		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
	}

	public class TrailRenderer : Renderer
	{
		public void Clear() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader.name; }
	}

	// Plays from Play until Stop.
	public class ParticleSystem : Component
	{
		bool _playing;

		public bool isStopped { get { return !_playing; } }

		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
	}

	// Plays from Play until Stop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool _playing;

		public bool isPlaying { get { return _playing; } }

		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	// Records the velocity that forces give; bodies are not moved.
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;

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
