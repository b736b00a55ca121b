// Stand-in for Unity 4's built-in components and plain physics: sphere colliders, bodies that move by
// their velocity, trigger and collision messages, OverlapSphere and Raycast; plus rendering, sound,
// animation and navigation reduced to the state the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material
	{
		public Color color = new Color(1, 1, 1);
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;

		/// <summary>
		/// Colliders other than a sphere or a character controller have radius 0 in this stub, so
		/// overlap and ray tests treat them as points, unlike Unity, which tests each collider's
		/// real shape.
		/// </summary>
		internal virtual float Radius { get { return 0; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t; t = t.parent)
				{
					var body = t.GetComponent<Rigidbody>();
					if (body) return body;
				}
				return null;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class FixedJoint : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>Spin in radians per second about each world axis.</summary>
		public Vector3 angularVelocity;
		public float angularDrag = 0.05f;
		public float mass = 1;
		public bool freezeRotation;
		public bool detectCollisions = true;
		public bool isKinematic;

		const float ForceStep = 0.02f;

		public void AddForce(Vector3 force) { velocity = velocity + force * (ForceStep / mass); }
		public void AddTorque(Vector3 torque) { angularVelocity = angularVelocity + torque * (ForceStep / mass); }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Vector3 relativeVelocity;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Engine.LiveColliders().Where(c => Vector3.Distance(c.transform.position, position) < c.Radius + radius).ToArray();
		}

		/// <summary>Nearest sphere along the ray; a collider that holds the origin is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (var c in Engine.LiveColliders())
			{
				Vector3 toCentre = c.transform.position - origin;
				if (toCentre.magnitude <= c.Radius) continue;
				float along = Vector3.Dot(toCentre, d);
				float missSq = toCentre.magnitude * toCentre.magnitude - along * along;
				float r = c.Radius;
				if (along < 0 || missSq > r * r) continue;
				float distance = along - (float)Math.Sqrt(r * r - missSq);
				if (distance < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = distance, point = origin + d * distance };
			}
			return hitInfo.collider;
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public WrapMode wrapMode;
	}

	/// <summary>Keeps a state for each clip name asked for, and which clip plays.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string clip]
		{
			get
			{
				AnimationState state;
				// Naming an unknown clip creates a state for it in this stub, unlike Unity, which
				// gives null for a clip the Animation lacks.
				if (!states.TryGetValue(clip, out state)) states[clip] = state = new AnimationState();
				return state;
			}
		}

		public bool Play(string clip)
		{
			_ = this[clip]; // the clip gets a state the first time it is named
			playing = clip;
			// Play always reports success here, unlike Unity, which returns false when no such
			// clip exists.
			return true;
		}

		public bool IsPlaying(string clip) { return enabled && playing == clip; }
	}

	/// <summary>Walks its object straight to the destination at its speed, unless stopped.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		[NonSerialized] Vector3? destination;
		[NonSerialized] bool stopped;

		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public void Stop(bool stopUpdates) { stopped = true; }
		public void Resume() { stopped = false; }

		internal void Walk(float dt)
		{
			if (stopped || destination == null) return;
			Vector3 toGo = destination.Value - transform.position;
			float step = speed * dt;
			// The agent walks a straight line at full speed, with no path, acceleration or
			// turning, unlike Unity's navigation.
			transform.position = toGo.magnitude <= step ? destination.Value : transform.position + toGo.normalized * step;
		}
	}

	public class AudioClip : Object
	{
		public float length = 0.5f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[NonSerialized] float playingUntil = -1;

		public bool isPlaying { get { return clip && Time.time < playingUntil; } }

		public void Play()
		{
			if (clip) playingUntil = Time.time + clip.length;
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class Camera : Behaviour
	{
		public static Camera current;
	}
}
