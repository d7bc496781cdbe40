// Stand-in for the engine's components (the engine is a host program and is not rebuilt): the
// members the scripts call. No art ships: sounds only keep their playing state, animation states
// are clips of 1 s, colliders are spheres at their transforms and agents walk straight.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : new Color(0, 0, 0, 0);
		public void SetColor(string property, Color color) => colors[property] = color;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>Its screen is the plane through the camera: a screen point is that far right and up.</summary>
	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;

		public static Camera mainCamera =>
			EngineLoop.Live<Camera>().Find(c => c.enabled && c.tag == "MainCamera");

		public Ray ScreenPointToRay(Vector3 position)
		{
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r.Rotate(new Vector3(position.x, position.y, 0)), r.Rotate(new Vector3(0, 0, 1)));
		}
	}

	/// <summary>A sphere of radius at its transform; a trigger reports what comes in and goes out.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;

		internal bool live => enabled && gameObject.activeInHierarchy;

		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 o = ray.origin - transform.position;
			float b = Vector3.Dot(o, ray.direction);
			float disc = b * b - o.sqrMagnitude + radius * radius;
			if (!live || disc < 0)
				return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0)
				t = -b + (float)Math.Sqrt(disc);
			if (t < 0 || t > maxDistance)
				return false;
			hit = new RaycastHit { transform = transform, point = ray.origin + ray.direction * t, distance = t };
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float minDistance = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1;
		public float time;
		public bool isStopped { get; private set; } = true;
		public void Play() => isStopped = false;
		public void Stop() => isStopped = true;
	}

	public enum WrapMode
	{
		Default,
		Once
	}

	public class AnimationState
	{
		internal string name;
		internal bool playing;
		public float speed = 1;
		public float normalizedTime;
		public WrapMode wrapMode;

		/// <summary>Moves by speed over a 1 s clip and stops at its end.</summary>
		internal void Advance(float deltaTime)
		{
			normalizedTime = Mathf.Clamp(normalizedTime + speed * deltaTime, 0, 1);
			if (speed > 0 && normalizedTime == 1 || speed < 0 && normalizedTime == 0)
				playing = false;
		}
	}

	/// <summary>States are made when first asked for; the first one is the default clip.</summary>
	public class Animation : Behaviour
	{
		internal readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null)
					states.Add(s = new AnimationState { name = name });
				return s;
			}
		}

		public void Play()
		{
			if (states.Count > 0)
				Play(states[0].name);
		}

		public void Play(string name)
		{
			Stop();
			this[name].playing = true;
		}

		public void CrossFade(string name, float fadeLength) => Play(name);
		public void Stop() => states.ForEach(s => s.playing = false);
		public void Rewind(string name) => this[name].normalizedTime = 0;
	}

	/// <summary>Walks straight toward its destination while not stopped.</summary>
	public class NavMeshAgent : Behaviour
	{
		public int walkableMask = -1;
		private bool stopped;
		private bool hasDestination;
		private Vector3 target;

		public Vector3 destination
		{
			get => hasDestination ? target : transform.position;
			set
			{
				target = value;
				hasDestination = true;
			}
		}

		/// <summary>Disabled, the agent leaves the navigation mesh and drops its path.</summary>
		public override bool enabled
		{
			get => base.enabled;
			set
			{
				base.enabled = value;
				hasDestination &= value;
			}
		}

		public void Resume() => stopped = false;
		public void Stop(bool stopUpdates) => stopped = true;

		internal void Walk(float deltaTime)
		{
			Vector3 way = target - transform.position;
			float step = 3.5f * deltaTime;
			if (enabled && !stopped && hasDestination)
				transform.position = way.magnitude <= step ? target : transform.position + way * (step / way.magnitude);
		}
	}

	public static class NavMesh
	{
		/// <summary>The index of the name in the project's navigation layers, -1 when it has none.</summary>
		public static int GetNavMeshLayerFromName(string layerName) => Array.IndexOf(EngineLoop.navLayers, layerName);
	}

	public class HideInInspector : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
