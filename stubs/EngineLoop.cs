// Stand-in for the engine's own loop, the host's part that the scripts never call: it runs one
// frame at a time, takes the input and the project's settings for the next frame, and empties the
// scene for the next run.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double at;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		private static readonly HashSet<MonoBehaviour> enabledNow = new HashSet<MonoBehaviour>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static double time;
		private static int frame;

		/// <summary>The project's navigation layer names, in the order of their indices.</summary>
		public static string[] navLayers = new string[0];
		public static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
		/// <summary>The level the scripts last asked to load, by index or by name.</summary>
		public static string levelToLoad;

		public static void Press(KeyCode key) => Input.key = key;

		public static void Click(Vector3 screenPoint)
		{
			Input.click = true;
			Input.mousePosition = screenPoint;
		}

		/// <summary>OnEnable and Start for new behaviours, triggers, Update, coroutines, animation, agents.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (MonoBehaviour b in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
				if (!b.enabled || !b.gameObject.activeInHierarchy)
					enabledNow.Remove(b);
				else
				{
					if (enabledNow.Add(b))
						Send(b, "OnEnable");
					if (started.Add(b))
						Send(b, "Start");
				}
			Triggers();
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.enabled && started.Contains(b))
					Send(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < frame && time >= r.at)
				{
					routines.Remove(r);
					Step(r.owner, r.routine);
				}
			foreach (Animation a in Live<Animation>())
				foreach (AnimationState s in a.states.Where(s => s.playing))
					s.Advance(deltaTime);
			Live<NavMeshAgent>().ForEach(n => n.Walk(deltaTime));
			Input.key = KeyCode.None;
			Input.click = false;
			frame++;
		}

		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			started.Clear();
			enabledNow.Clear();
			touching.Clear();
			time = 0;
			frame = 0;
			Time.deltaTime = 0;
			Input.key = KeyCode.None;
			Input.click = false;
			Input.mousePosition = new Vector3();
			AudioListener.volume = 1;
			Application.loadedLevel = 0;
			levelToLoad = null;
			navLayers = new string[0];
			prefs.Clear();
		}

		internal static List<T> Live<T>() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

		/// <summary>Runs a coroutine to its next yield; it stops with its object.</summary>
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner && owner.gameObject.activeInHierarchy && routine.MoveNext())
				routines.Add(new Routine
				{
					owner = owner,
					routine = routine,
					at = time + (routine.Current is WaitForSeconds w ? w.seconds : 0),
					frame = frame
				});
		}

		private static void Triggers()
		{
			List<Collider> colliders = Live<Collider>().FindAll(c => c.enabled);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider t in colliders.Where(c => c.isTrigger))
				foreach (Collider o in colliders)
					if (!o.isTrigger && o.gameObject != t.gameObject && (o.transform.position - t.transform.position).magnitude <= t.radius + o.radius)
						now.Add((t, o));
			foreach ((Collider t, Collider o) in now.Except(touching))
			{
				SendAll(t.gameObject, "OnTriggerEnter", o);
				SendAll(o.gameObject, "OnTriggerEnter", t);
			}
			foreach ((Collider t, Collider o) in touching.Except(now))
			{
				SendAll(t.gameObject, "OnTriggerExit", o);
				SendAll(o.gameObject, "OnTriggerExit", t);
			}
			touching = now;
		}

		private static void SendAll(GameObject g, string method, Collider other)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				Send(b, method, other);
		}

		/// <summary>Calls the method by name, as the engine does; an IEnumerator it returns runs as a coroutine.</summary>
		private static void Send(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (b && b.gameObject.activeInHierarchy && m != null && m.GetParameters().Length == args.Length
				&& m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
				Step(b, routine);
		}
	}
}
