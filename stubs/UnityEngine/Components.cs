// Stand-in for the Unity engine (not Unity's code): components and assets that hold state for the
// game's scripts (renderers, sound, animation, UI), an Animator that sends its clip's events, the
// plain physics bodies and colliders, and a navigation agent that walks straight to its destination.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Assets: blank placeholders where the art and sound files are missing.</summary>
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Material : Object { public Texture mainTexture; }
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Renderer : Component { public bool enabled = true; }
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 0.2f; }
	public class Light : Behaviour { }
	public class CanvasGroup : Component { public float alpha = 1; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float pitch = 1, volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>A clip: a blank placeholder that holds only its events.</summary>
	public class AnimationClip : Object { public AnimationEvent[] events; }

	/// <summary>At its time in the clip, calls the method on the animated object's scripts, with the int if the method takes one.</summary>
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;
		public AnimationClip clip;
		float clipTime;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetTrigger(string name) { lastTrigger = name; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

		/// <summary>Each frame: the clip plays from its start once enabled, and sends each event as its time is reached.</summary>
		internal void Advance(float deltaTime)
		{
			if (!enabled || clip == null) { clipTime = 0; return; }
			float from = clipTime;
			clipTime += deltaTime;
			foreach (AnimationEvent e in clip.events)
				if (e.time >= from && e.time < clipTime)
					foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
						if (!Engine.Call(mb, e.functionName, e.intParameter)) Engine.Call(mb, e.functionName);
		}
	}

	/// <summary>The clip last cross-faded to is the one playing.</summary>
	public class Animation : Behaviour
	{
		public string playing;
		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string animation) { return playing == animation; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true, freezeRotation;
		public float mass = 1;
		public Vector3 velocity;
		/// <summary>A force along the body's own axes, applied over one physics step.</summary>
		public void AddRelativeForce(Vector3 force)
		{
			if (!isKinematic) velocity += transform.rotation * force * (Engine.FrameTime / mass);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }

	public struct ContactPoint
	{
		public Collider thisCollider;
	}

	/// <summary>What one side of a contact is told: the other body, and the colliders that touched.</summary>
	public class Collision
	{
		public Transform transform;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return transform.gameObject; } }
		public Collision(Collider self, Collider other)
		{
			Rigidbody rb = other.attachedRigidbody;
			transform = rb != null ? rb.transform : other.transform;
			contacts = new[] { new ContactPoint { thisCollider = self } };
		}
	}

	/// <summary>Walks straight toward its destination at its speed until within stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		Vector3 mDestination;
		bool hasDestination, stopped;
		public Vector3 destination { get { return mDestination; } set { mDestination = value; hasDestination = true; } }
		public float remainingDistance { get { return hasDestination ? Vector3.Distance(transform.position, mDestination) : 0; } }
		public void Stop() { stopped = true; }
		internal void Move(float deltaTime)
		{
			if (!enabled || stopped || !hasDestination || remainingDistance <= stoppingDistance) return;
			Vector3 d = mDestination - transform.position;
			float step = System.Math.Min(speed * deltaTime, d.magnitude - stoppingDistance);
			transform.position += d / d.magnitude * step;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Sprite sprite; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Slider : Behaviour
	{
		float mValue;
		public float maxValue = 1;
		public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0, maxValue); } }
	}
}
