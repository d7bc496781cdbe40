// Stand-in for the engine's static services (the engine is a host program and is not rebuilt):
// the members the scripts call. The engine's loop (EngineLoop.cs) sets time, input and settings.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum KeyCode
	{
		None,
		Space,
		Escape
	}

	/// <summary>A key press or a click lasts one frame; a click counts as a key too.</summary>
	public static class Input
	{
		internal static KeyCode key;
		internal static bool click;
		public static Vector3 mousePosition { get; internal set; }
		public static bool anyKeyDown => key != KeyCode.None || click;
		public static bool GetKeyDown(KeyCode k) => key == k;
		public static bool GetMouseButtonUp(int button) => button == 0 && click;
	}

	public enum SystemLanguage
	{
		Arabic, Chinese, Czech, Danish, Dutch, English, Finnish, French, German, Greek, Hungarian,
		Italian, Japanese, Korean, Norwegian, Polish, Portuguese, Russian, Spanish, Swedish, Turkish,
		Ukrainian, Unknown
	}

	/// <summary>The host loads the scenes: a level asked for is left in EngineLoop.levelToLoad.</summary>
	public static class Application
	{
		public static int loadedLevel;

		/// <summary>The language of the machine's current UI culture.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				string language = (c.IsNeutralCulture ? c : c.Parent).EnglishName.Split(' ')[0];
				return Enum.TryParse(language, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevelAsync(int index) => EngineLoop.levelToLoad = index.ToString();
		public static void LoadLevelAsync(string name) => EngineLoop.levelToLoad = name;
	}

	public static class PlayerPrefs
	{
		public static string GetString(string key) => EngineLoop.prefs.TryGetValue(key, out string v) ? v : "";
	}

	/// <summary>No art ships: a loaded resource is a blank clip named by its path.</summary>
	public static class Resources
	{
		public static Object Load(string path) => new AudioClip { name = path };

		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>Layer masks as the engine's: bit n is layer n.</summary>
	public static class Physics
	{
		private static Collider[] In(int layerMask) =>
			EngineLoop.Live<Collider>().Where(c => c.enabled && (layerMask >> c.gameObject.layer & 1) != 0).ToArray();

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
			In(layerMask).Where(c => (c.transform.position - position).magnitude <= radius + c.radius).ToArray();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Collider c in In(layerMask))
				if (c.Raycast(new Ray(origin, direction), out RaycastHit hit, distance) && (!any || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					any = true;
				}
			return any;
		}
	}
}
