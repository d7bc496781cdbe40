using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a level's objects in the engine's stand-in and runs its loop; each test starts from an
/// empty scene and a fresh game state.
/// </summary>
public abstract class Scene
{
	protected Scene()
	{
		EngineLoop.Reset();
		GameGlobal game = GameGlobal.GetInstance();
		game.mStage = "Meadow";
		game.mLevel = 1;
		game.mLevel2 = "";
		game.mGameProgress = new GameProgress();
	}

	protected static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, int layer = 0)
	{
		GameObject g = new GameObject(name) { layer = layer };
		g.transform.parent = parent ? parent.transform : null;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	protected static T Add<T>(GameObject g) where T : Component => (T)g.AddComponent(typeof(T).Name);

	protected static Collider Body(GameObject g, float radius = 0.5f, bool trigger = false)
	{
		Collider c = Add<Collider>(g);
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>The heroine, on layer 18, tagged "Player".</summary>
	protected static GameObject Player(float x = 0, float y = 0, float z = -20)
	{
		GameObject p = Make("Maya", null, x, y, z, 18);
		p.tag = "Player";
		Add<MayaController>(p);
		Body(p);
		return p;
	}

	protected static void Run(float seconds)
	{
		for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++)
			EngineLoop.Frame(0.02f);
	}
}
