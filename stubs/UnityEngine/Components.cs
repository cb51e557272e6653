// Stand-ins for the engine's built-in components (animation, sound, physics bodies and colliders, cameras, renderers,
// particles, joints): they hold their fields and record what is asked of them, with no simulation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		// The triggers set, in order, for the host to read.
		public readonly List<string> triggers = new List<string>();
		public float speed = 1f;
		// The state last asked to play.
		public string playing;
		public void Play(string stateName) { playing = stateName; }
		/// <summary>
		/// The trigger stays true in the parameters and is never consumed, as no state machine
		/// runs; Unity resets it once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public float volume = 1f, pitch = 1f;
		public bool isPlaying { get; private set; }
		// Every clip played once over the current one, for the host to read.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() { isPlaying = true; }
		/// <summary>
		/// The delay is ignored and no clip ever ends, so isPlaying stays true until Stop or Pause.
		/// </summary>
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip one) { oneShots.Add(one); }
		public void PlayOneShot(AudioClip one, float volumeScale) { oneShots.Add(one); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		// Every force added, for the host to read.
		public readonly List<Vector3> forces = new List<Vector3>();
		public void AddForce(Vector3 force) { forces.Add(force); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class WheelCollider : Collider { }

	public class Collision
	{
		public Collider collider { get; private set; }
		public Collision(Collider collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 connectedAnchor;
		public bool autoConfigureConnectedAnchor = true;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f;
		public bool useOcclusionCulling = true;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float h = 2f * p.z * Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
			return transform.TransformPoint(new Vector3((p.x - 0.5f) * h * Screen.width / Screen.height, (p.y - 0.5f) * h, p.z));
		}
		// The camera tagged MainCamera, as Unity finds it.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] materialsField = { new Material() };
		/// <summary>
		/// Returns the stored Material itself; Unity's material getter gives this renderer its own
		/// copy, so an edit here reaches any other code holding that Material.
		/// </summary>
		public Material material { get { return materialsField[0]; } set { materialsField[0] = value; } }
		public Material[] materials { get { return materialsField; } set { materialsField = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool enabled = true;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
