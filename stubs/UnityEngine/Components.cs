// Stand-in for the Unity engine (UnityEngine): Rigidbody, Collision, Collider, Renderer, Material, Sprite, audio, Canvas. Plain, for running the game's scripts here.
namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	// No gravity or contacts: velocity moves the transform each FixedUpdate unless kinematic.
	public class Rigidbody : Component {
		bool kinematic;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1;
		public bool isKinematic {
			get => kinematic;
			set { kinematic = value; if (value) velocity = angularVelocity = Vector3.zero; }
		}
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!kinematic) velocity += Change(force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!kinematic) angularVelocity += Change(torque, mode); }
		Vector3 Change(Vector3 f, ForceMode mode) => mode switch {
			ForceMode.Impulse => f / mass,
			ForceMode.VelocityChange => f,
			ForceMode.Force => f * Time.fixedDeltaTime / mass,
			_ => f * Time.fixedDeltaTime
		};
		void FixedUpdate() { if (!kinematic) transform.position += velocity * Time.fixedDeltaTime; }
	}

	// What a contact reported by the host is about: the other object.
	public class Collision {
		internal Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	public class Collider : Component {}

	public class Renderer : Component {
		Material mat;
		bool own;
		public Material sharedMaterial { get => mat; set { mat = value; own = false; } }
		// The first read makes this renderer's own copy.
		public Material material {
			get {
				if (!own) { mat = mat is null ? new Material() : new Material(mat) { name = mat.name + " (Instance)" }; own = true; }
				return mat;
			}
			set { mat = value; own = true; }
		}
	}

	public class Material : Object {
		public Color color { get; set; } = Color.white;
		public Material() { name = ""; }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Sprite : Object {}

	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1;
	}

	public class AudioSource : Behaviour {
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class Canvas : Behaviour {}
}
