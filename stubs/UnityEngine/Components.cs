// Stand-in for the Unity engine (UnityEngine): camera, a little physics (sphere colliders and triggers),
// animator bones, particles, projector, audio and meshes. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public RenderTexture targetTexture;

		// The camera tagged MainCamera.
		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go != null ? go.GetComponent<Camera>() : null; }
		}

		float TanHalf { get { return MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ViewportPointToRay(Vector3 p)
		{
			Vector3 dir = new Vector3((2f * p.x - 1f) * TanHalf * Aspect, (2f * p.y - 1f) * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation * dir);
		}

		// A perspective projection: x and y from 0 to 1 across the view, z the depth in front.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1f) / 2f, (local.y / (local.z * TanHalf) + 1f) / 2f, local.z);
		}

		// Hands the image (targetTexture, else a blank screen-sized one) through the OnRenderImage of
		// this object's enabled behaviours in order, and leaves the result in targetTexture.
		public void Render()
		{
			RenderTexture image = targetTexture ?? new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
			foreach (Component c in gameObject.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.enabled || Messages.Find(mb.GetType(), "OnRenderImage") == null) continue;
				RenderTexture dest = new RenderTexture(image.width, image.height, 0, RenderTextureFormat.ARGB32);
				Messages.Call(mb, "OnRenderImage", image, dest);
				image = dest;
			}
			if (targetTexture != null) Graphics.Blit(image, targetTexture);
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f, drag;
		public Vector3 velocity, centerOfMass;
		public bool useGravity = true, isKinematic;
		internal Vector3 m_force;
		public void AddForce(Vector3 force) { m_force += force; }
	}

	// A sphere around its object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		// Moves the bodies, then sends OnTriggerEnter/OnTriggerExit for a body's collider and a trigger.
		internal static void Step(float dt)
		{
			Object[] colliders = Object.FindObjectsOfType(typeof(Collider));
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				if (!body.isKinematic)
				{
					if (body.useGravity) body.velocity += gravity * dt;
					body.velocity += body.m_force / body.mass * dt;
					body.velocity *= Mathf.Max(0f, 1f - body.drag * dt);
					body.transform.position += body.velocity * dt;
				}
				body.m_force = Vector3.zero;
				Collider own = body.GetComponent<Collider>();
				if (own == null) continue;
				foreach (Collider trigger in colliders)
					if (trigger.isTrigger && trigger.gameObject != body.gameObject &&
						Vector3.Distance(own.transform.position, trigger.transform.position) < own.radius + trigger.radius)
						touching.Add((own, trigger));
			}
			foreach ((Collider own, Collider trigger) in touching)
			{
				if (s_touching.Contains((own, trigger))) continue;
				trigger.SendMessage("OnTriggerEnter", own);
				if (own) own.SendMessage("OnTriggerEnter", trigger);
			}
			foreach ((Collider own, Collider trigger) in s_touching)
			{
				if (touching.Contains((own, trigger)) || !own || !trigger) continue;
				trigger.SendMessage("OnTriggerExit", own);
				own.SendMessage("OnTriggerExit", trigger);
			}
			s_touching = touching;
		}

		internal static void Clear() { s_touching.Clear(); }
	}

	public class Animator : Behaviour
	{
		// The descendant named after the bone, else null.
		public Transform GetBoneTransform(HumanBodyBones bone) { return Find(transform, bone.ToString()); }

		static Transform Find(Transform t, string name)
		{
			foreach (Transform child in t.m_children)
			{
				Transform found = child.name == name ? child : Find(child, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class ParticleSystem : Component
	{
		// Plays from the start, as with Unity's play on awake.
		public bool isPlaying { get; private set; } = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Projector : Behaviour
	{
		public Material material;
	}

	public class AudioClip : Object { }

	// Keeps a count of the sounds played and the last clip.
	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastPlayed;
		public int playCount;
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; playCount++; }
	}

	public class Mesh : Object
	{
		Vector2[] m_uv = new Vector2[0];
		public bool isDynamic;
		// Reading gives a copy; writing replaces the mesh's UVs.
		public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
		public void MarkDynamic() { isDynamic = true; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		Mesh m_own;

		// The object's own copy of sharedMesh, made when first read.
		public Mesh mesh
		{
			get
			{
				if (m_own == null && sharedMesh != null) sharedMesh = m_own = new Mesh { name = sharedMesh.name, uv = sharedMesh.uv };
				return m_own;
			}
		}
	}
}
