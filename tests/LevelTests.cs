/*
 * Drives level components frame by frame, 0.02 s per frame, and checks the fields, transforms,
 * animation states and game state they leave behind. Each test builds its own objects with the
 * Make, Add, Body and Player helpers, then alternates moves or direct field writes with Run calls,
 * so the order of those calls decides which frame each assertion sees. MirrorPlaces builds the
 * setup shared by the three mirror tests. Scene's constructor resets the loop and the global game
 * state before every test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
	[Fact]
	public void AmbientPlaysFromTheFirstFrame()
	{
		GameObject g = Make("Ambient");
		AudioSource sound = Add<AudioSource>(g);
		Add<ChangeBufferAndPlayAmbient>(g);
		// Run(0.02f) is a single frame, so the clip has to be playing by the end of the
		// component's first frame.
		Run(0.02f);
		Assert.True(sound.isPlaying);
	}

	/// <summary>
	/// With the empty suffix the test uses ChangeRotatePlants, and with "_p" it uses
	/// ChangeRotatePlants_p, whose clip names carry the same suffix.
	/// </summary>
	[Theory, InlineData(""), InlineData("_p")]
	public void PlantSwitchTurnsTheClipsOnTheFirstPlayerEntryOnly(string suffix)
	{
		GameObject trigger = Make("Switch");
		Body(trigger, 2, true);
		// dynamic lets the same rotate1..3 writes below reach either component type, and the cast
		// to MonoBehaviour gives both branches of the conditional a common type.
		dynamic plants = suffix == "" ? Add<ChangeRotatePlants>(trigger) : (MonoBehaviour)Add<ChangeRotatePlants_p>(trigger);
		Animation[] rotate = { Add<Animation>(Make("a")), Add<Animation>(Make("b")), Add<Animation>(Make("c")) };
		plants.rotate1 = rotate[0];
		plants.rotate2 = rotate[1];
		plants.rotate3 = rotate[2];
		// Reads the three clip speeds in field order: Rotar02 on the first object, Rotar01 on the
		// other two, each with the suffix appended.
		float[] Speeds() => new[] { rotate[0]["Rotar02" + suffix].speed, rotate[1]["Rotar01" + suffix].speed, rotate[2]["Rotar01" + suffix].speed };

		// An ant on layer 11 inside the trigger's radius of 2 must leave the speeds at 1, so only
		// the object built by Player sets the switch off.
		GameObject ant = Make("Ant", null, 0, 0, 0, 11);
		Body(ant);
		Run(0.1f);
		Assert.Equal(new float[] { 1, 1, 1 }, Speeds());
		GameObject maya = Player(0, 0, 0);
		Run(0.1f);
		// On the player's entry the first and third clips reverse to -1 and the second keeps 1.
		Assert.Equal(new float[] { -1, 1, -1 }, Speeds());
		// The speed is set to 5 by hand, and the player then leaves and re-enters. The speed stays
		// 5, which shows that a second entry writes nothing.
		rotate[0]["Rotar02" + suffix].speed = 5;
		maya.transform.position = new Vector3(0, 0, -20);
		Run(0.1f);
		maya.transform.position = new Vector3(0, 0, 0);
		Run(0.1f);
		Assert.Equal(5, Speeds()[0]);
	}

	[Fact]
	public void WaterFallsHitsTheHeroineOnceThenWaitsOutItsCooldownBeforeHittingAFollower()
	{
		GameObject enemy = Make("Enemy");
		GameObject water = Make("Water", enemy, 0, 10);
		Add<AudioSource>(Make("fallSound", water));
		Add<AudioSource>(Make("hitSound", water));
		Enemy_Water e = Add<Enemy_Water>(enemy);
		e.water = water;
		e.waterShadow = Make("Shadow");
		e.sphereCallRender = Make("Sphere");
		e.originRay = Make("Origin").transform;
		e.salpicadura = Add<ParticleSystem>(Make("Splash"));
		GameObject maya = Player(0, 0, 0);
		GameObject ant = Make("Ant", null, 5, 0, 0, 12);
		Body(ant);
		FollowerController follower = Add<FollowerController>(ant);

		// After 3.1 s the water and its shadow are shown. The two 0.1 s samples that follow check
		// that the water is below 10 and that each step covers more distance than the one before,
		// so the fall speeds up.
		Run(3.1f);
		Assert.True(water.active && e.waterShadow.active);
		float y0 = water.transform.position.y;
		Run(0.1f);
		float y1 = water.transform.position.y;
		Run(0.1f);
		Assert.True(y0 < 10 && y0 - y1 < y1 - water.transform.position.y);
		// The hit lands between 1.6 and 1.8 s after the samples and takes lives from 3 to 2. Two
		// more seconds bring no second hit, and by then the water is back at y 10 and hidden.
		Run(1.6f);
		Assert.Equal(3, maya.GetComponent<MayaController>().lives);
		Run(0.2f);
		Assert.Equal(2, maya.GetComponent<MayaController>().lives);
		Run(2);
		Assert.Equal(2, maya.GetComponent<MayaController>().lives);
		Assert.Equal(10, water.transform.position.y);
		Assert.False(water.active);
		// The water stays hidden while the heroine remains below it. She is then moved away, which
		// leaves the follower ant, on layer 12 and half a unit from the enemy, as the only target.
		Run(2.4f);
		Assert.False(water.active);
		maya.transform.position = new Vector3(0, 0, -20);
		ant.transform.position = new Vector3(0.5f, 0, 0);
		// 6.2 s more without a drop shows the cooldown still running. Within a further 8.2 s the
		// follower is hit and its goToHome becomes 1.
		Run(6.2f);
		Assert.False(water.active);
		Run(8.2f);
		Assert.Equal(1, follower.goToHome);
	}

	/// <summary>
	/// Builds trigger places of radius 1 at x 0, 4 and 10, plus one mirror body per place at the
	/// same x but z -10, so no mirror starts inside a place. The MirrorsManager gets the places in
	/// that order and a destroy target at x 20. Both arrays share the order, so mirrors[i] belongs
	/// to places[i].
	/// </summary>
	private static PlaceObjectMirror[] MirrorPlaces(out FollowerObjectTransportNavMeshMirror[] mirrors, out DestroyObjectMirors target)
	{
		PlaceObjectMirror[] places = new float[] { 0, 4, 10 }.Select(x =>
		{
			GameObject place = Make("Place", null, x);
			Body(place, 1, true);
			return Add<PlaceObjectMirror>(place);
		}).ToArray();
		mirrors = places.Select(p =>
		{
			GameObject mirror = Make("Mirror", null, p.transform.position.x, 0, -10);
			Body(mirror);
			return Add<FollowerObjectTransportNavMeshMirror>(mirror);
		}).ToArray();
		MirrorsManager manager = Add<MirrorsManager>(Make("Mirrors"));
		manager.mPlaceable = places;
		manager.mDestroy = target = Add<DestroyObjectMirors>(Make("Target", null, 20));
		return places;
	}

	[Fact]
	public void MirrorsBroughtIntoEveryPlaceLightTheChainAndDestroyTheTarget()
	{
		PlaceObjectMirror[] places = MirrorPlaces(out FollowerObjectTransportNavMeshMirror[] mirrors, out DestroyObjectMirors target);
		Animation anim = places[0].mAnimation = Add<Animation>(Make("Unused"));
		Run(0.1f);
		// Before any mirror arrives, each place already holds a lightDistance. The first two
		// values equal the gaps to the next place, 4 and 6.
		Assert.Equal(new float[] { 4, 6, 15 }, places.Select(p => p.lightDistance));
		// Adding 10 to z puts every mirror at z 0, on its own place.
		foreach (FollowerObjectTransportNavMeshMirror m in mirrors)
			m.transform.position = m.transform.position + new Vector3(0, 0, 10);
		Run(0.1f);
		Assert.Equal(mirrors, places.Select(p => p.mMirror));
		Assert.Equal(0, anim["Take 001"].normalizedTime);
		Run(0.6f);
		// After 0.6 s more, the first two mirrors are at light state 2 and the last at 1. The
		// target counts as false because it was destroyed, using UnityEngine.Object's bool
		// conversion.
		Assert.Equal(new[] { 2, 2, 1 }, mirrors.Select(m => m.mLightState));
		Assert.False(target);
	}

	[Fact]
	public void AnEmptyPlaceLeavesTheMirrorsAfterItDarkAndAMirrorTakenOutLeavesItsPlace()
	{
		PlaceObjectMirror[] places = MirrorPlaces(out FollowerObjectTransportNavMeshMirror[] mirrors, out DestroyObjectMirors target);
		// Places 0 and 2 are filled and place 1 is left empty.
		mirrors[0].transform.position = places[0].transform.position;
		mirrors[2].transform.position = places[2].transform.position;
		// Mirror 2 is forced to state 2 first, so its drop to 0 proves that the gap turns it off,
		// not merely that it never lit. The target survives.
		mirrors[2].mLightState = 2;
		Run(1);
		Assert.Equal(new[] { 1, 0 }, new[] { mirrors[0].mLightState, mirrors[2].mLightState });
		Assert.True(target);
		// Moving mirror 0 back out clears place 0's activate flag and its mMirror reference within
		// 0.1 s.
		mirrors[0].transform.position = new Vector3(0, 0, -10);
		Run(0.1f);
		Assert.False(places[0].activate);
		Assert.Null(places[0].mMirror);
	}

	[Fact]
	public void AMirrorCarriedThroughAFilledPlaceLeavesItsMirrorAndTheLitChain()
	{
		PlaceObjectMirror[] places = MirrorPlaces(out FollowerObjectTransportNavMeshMirror[] mirrors, out DestroyObjectMirors target);
		mirrors[0].transform.position = places[0].transform.position;
		mirrors[1].transform.position = places[1].transform.position;
		Run(0.1f);
		// Mirror 2 passes through place 0 while mirror 0 already sits there, then leaves. Place 0
		// must keep mirror 0, and the chain must stay lit at states 2 and 1.
		mirrors[2].transform.position = places[0].transform.position;
		Run(0.1f);
		mirrors[2].transform.position = new Vector3(10, 0, -10);
		Run(0.6f);
		Assert.True(places[0].activate && places[0].mMirror == mirrors[0]);
		Assert.Equal(new[] { 2, 1 }, new[] { mirrors[0].mLightState, mirrors[1].mLightState });
	}

	[Fact]
	public void DoorWithHandleRisesWithTheHandleAndOpensTheWayForAgents()
	{
		// navLayers names the nav layers by index, so mNavLayer 3 is Door03. Opening the door adds
		// 1 << 3 to the agent's walkableMask of 1.
		EngineLoop.navLayers = new[] { "Default", "Not Walkable", "Jump", "Door03" };
		GameObject door = Make("Door");
		GameObject panel = Make("GraphicDoor", door);
		GameObject blocker = Make("Blocker", door);
		NavMeshAgent agent = Add<NavMeshAgent>(Make("Ant", null, 0.3f));
		agent.walkableMask = 1;
		Body(Make("Ground", null, 0, -1, 0, 9), 1);
		Animation handle = Add<Animation>(Make("Handle"));
		OpenDoorWithHandle d = Add<OpenDoorWithHandle>(door);
		d.mCollider = Body(blocker);
		d.mNavObject = Make("NavMesh");
		d.mNavLayer = 3;
		d.mGrpahicObject = panel.transform;
		d.mAnimation = handle;

		// Playing the handle forward for 0.5 s lifts the panel to about 2.4. By then the blocker
		// is already off and the layer is open. One more second brings the panel to rest at 5.
		handle.Play("Take 001");
		Run(0.5f);
		Assert.InRange(panel.transform.position.y, 2.3f, 2.5f);
		Assert.False(blocker.active);
		Assert.Equal(1 | 1 << 3, agent.walkableMask);
		Run(1);
		Assert.Equal(5, panel.transform.position.y);
		// A speed of -1 plays the clip backward. Within 0.85 s the blocker is back, the layer bit
		// is cleared and the agent has been moved to x 2.3.
		handle["Take 001"].speed = -1;
		handle.Play("Take 001");
		Run(0.85f);
		Assert.True(blocker.active);
		Assert.Equal(1, agent.walkableMask);
		Assert.Equal(2.3f, agent.transform.position.x, 3);
	}

	[Fact]
	public void DoorWithObstacleSinksWhileItsPlaceIsActiveAndRisesWhenItIsNot()
	{
		// Here the door's layer index is 1, so the opened mask is 1 | 2 = 3.
		EngineLoop.navLayers = new[] { "Default", "Door01" };
		GameObject panel = Make("Panel");
		GameObject blocker = Make("Log", null, 0, 0, 0, 9);
		AudioSource creak = Add<AudioSource>(blocker);
		PlaceObject place = Add<PlaceObject>(Make("Place"));
		NavMeshAgent agent = Add<NavMeshAgent>(Make("Ant", null, 0.3f));
		agent.walkableMask = 1;
		OpenDoorWithObstacle d = Add<OpenDoorWithObstacle>(Make("Door"));
		d.mCollider = Body(blocker);
		d.mNavObject = panel;
		d.mNavLayer = 1;
		d.mGrpahicObject = panel.transform;
		d.mPlaceableObject = place;

		// While the place is active the panel sinks. At 2.5 s it is near -2.45, the log still
		// blocks and the creak plays. By 3.3 s the log is off and the layer is open, and by 5.3 s
		// the panel rests at -5.
		Run(0.1f);
		place.activeMehcanism();
		Run(2.5f);
		Assert.InRange(panel.transform.position.y, -2.5f, -2.4f);
		Assert.True(creak.isPlaying && blocker.active);
		Run(0.8f);
		Assert.False(blocker.active);
		Assert.Equal(1 | 1 << 1, agent.walkableMask);
		Run(2);
		Assert.Equal(-5, panel.transform.position.y);
		// After deactivation the log returns between 0.4 and 0.6 s and the layer closes. Five
		// seconds later the panel is back at 0 and the agent is at x 2.3.
		place.desactiveMechanism();
		Run(0.4f);
		Assert.False(blocker.active);
		Run(0.2f);
		Assert.True(blocker.active);
		Assert.Equal(1, agent.walkableMask);
		Run(5);
		Assert.Equal(0, panel.transform.position.y);
		Assert.Equal(2.3f, agent.transform.position.x);
		// A second full open-and-close cycle leaves the agent where the first one put it.
		place.activeMehcanism();
		Run(5);
		place.desactiveMechanism();
		Run(5);
		Assert.Equal(2.3f, agent.transform.position.x);
	}

	[Fact]
	public void PlaceMechanismPlaysForwardOnEachActivationAndBackOnlyWhenActive()
	{
		PlaceObject place = Add<PlaceObject>(Make("Place"));
		Animation anim = place.mAnimation = Add<Animation>(Make("Handle"));
		int calls = 0;
		place.@delegate = () => calls++;
		// The first frame sets the clip's wrap mode to Once.
		Run(0.02f);
		Assert.Equal(WrapMode.Once, anim["Take 001"].wrapMode);
		// Both activations call the delegate and are counted in numObjects. After 0.3 s the clip's
		// normalized time is about 0.3.
		place.activeMehcanism();
		place.activeMehcanism();
		Run(0.3f);
		Assert.Equal(2, calls);
		Assert.True(place.activate);
		Assert.Equal(2, place.numObjects);
		Assert.InRange(anim["Take 001"].normalizedTime, 0.29f, 0.31f);
		// One deactivation clears activate and, after 0.3 s, leaves the clip near 0.7. A second
		// deactivation, made while activate is already false, leaves that time unchanged.
		place.desactiveMechanism();
		Run(0.3f);
		Assert.False(place.activate);
		Assert.InRange(anim["Take 001"].normalizedTime, 0.69f, 0.71f);
		place.desactiveMechanism();
		Assert.InRange(anim["Take 001"].normalizedTime, 0.69f, 0.71f);
	}

	[Fact]
	public void BridgeHintHidesOnceAnObjectIsPlaced()
	{
		PlaceObject place = Add<PlaceObject>(Make("Place"));
		PlaceObject_tutorialBridge bridge = Add<PlaceObject_tutorialBridge>(Make("Bridge"));
		bridge.mPlaceable = place;
		bridge.mTutorialText = Make("Hint");
		// The hint stays shown for a second while nothing is placed, and it is hidden within 0.5 s
		// of the first activation.
		Run(1);
		Assert.True(bridge.mTutorialText.active);
		place.activeMehcanism();
		Run(0.5f);
		Assert.False(bridge.mTutorialText.active);
	}

	[Fact]
	public void RimGlowSwingsItsChannelBetweenHalfAndOne()
	{
		Material green = new Material(), red = new Material();
		green.SetColor("_RimColor", new Color(0.2f, 0.9f, 0.3f, 0.8f));
		red.SetColor("_RimColor", new Color(0.5f, 0.9f, 0.3f, 0.8f));
		GameObject a = Make("Leaf"), b = Make("Thorn");
		Add<Renderer>(a).sharedMaterial = green;
		Add<Renderer>(b).sharedMaterial = red;
		// RimAnimation01 animates the green channel of _RimColor on its shared material, and
		// RimAnimation02 animates the red one. The loop samples both for 100 frames, which is 2 s.
		Add<RimAnimation01>(a);
		Add<RimAnimation02>(b);
		List<float> g = new List<float>(), r = new List<float>();
		for (int i = 0; i < 100; i++)
		{
			Run(0.02f);
			g.Add(green.GetColor("_RimColor").g);
			r.Add(red.GetColor("_RimColor").r);
		}
		// Each trace must peak just above 1, dip just below 0.5 and rise again on the sample after
		// its minimum, so the value keeps swinging rather than settling.
		foreach (List<float> trace in new[] { g, r })
		{
			Assert.True(trace.Max() > 1 && trace.Max() < 1.03f);
			Assert.True(trace.Min() < 0.5f && trace.Min() > 0.47f);
			Assert.True(trace[trace.IndexOf(trace.Min()) + 1] > trace.Min());
		}
		// Every channel other than the animated one keeps its starting value.
		Color c1 = green.GetColor("_RimColor"), c2 = red.GetColor("_RimColor");
		Assert.Equal((0.2f, 0.3f, 0.8f, 0.9f, 0.3f, 0.8f), (c1.r, c1.b, c1.a, c2.g, c2.b, c2.a));
	}

	[Fact]
	public void SafePointsCircleTheObjectAndTheStartCornerMovesInAfterALap()
	{
		SafetyPlace safety = Add<SafetyPlace>(Make("Safe", null, 10, 2, 5));
		Run(0.02f);
		// nextPoint is called 21 times, and every point must stay at the object's height of 2 and
		// exactly 3 units from its x, z centre (10, 5).
		Vector3[] points = Enumerable.Range(0, 21).Select(i => safety.nextPoint()).ToArray();
		foreach (Vector3 p in points)
		{
			Assert.Equal(2, p.y);
			Assert.Equal(3, new Vector3(p.x - 10, 0, p.z - 5).magnitude, 4);
		}
		// The first point lies 3 units along (-1.15, -2) from the centre. The 21st, after a lap of
		// 20 points, lies along (-0.83, -1.68), so the start corner has moved inward.
		Vector2 first = new Vector2(-1.15f, -2).normalized * 3, afterLap = new Vector2(-0.83f, -1.68f).normalized * 3;
		Assert.Equal((10 + first.x, 5 + first.y), (points[0].x, points[0].z));
		Assert.Equal(10 + afterLap.x, points[20].x, 4);
		Assert.Equal(5 + afterLap.y, points[20].z, 4);
	}

	[Fact]
	public void TextShadowCopiesItsParentOnlyWhileVisible()
	{
		GameObject parent = Make("Text");
		TextMesh text = Add<TextMesh>(parent);
		text.text = "Hello";
		GameObject shadow = Make("Shadow", parent);
		TextMesh copy = Add<TextMesh>(shadow);
		Renderer look = Add<Renderer>(shadow);
		Add<shadowTextMesh>(shadow);
		// While the shadow's renderer is enabled, the shadow copies the parent's text on the next
		// frame. Once the renderer is disabled, the shadow keeps the old text.
		Run(0.02f);
		Assert.Equal("Hello", copy.text);
		look.enabled = false;
		text.text = "Bye";
		Run(0.02f);
		Assert.Equal("Hello", copy.text);
	}

	[Fact]
	public void RockCrumblesSinksAndIsDestroyed()
	{
		GameObject rock = Make("Rock");
		GameObject crumble = Make("FB_Stinger_Rock_ANIM", rock);
		Animation anim = Add<Animation>(crumble);
		GameObject whole = Make("mRender", rock);
		Stinger_DestroyRoca roca = Add<Stinger_DestroyRoca>(rock);
		Run(0.02f);
		// The crumble child is hidden after the first frame.
		Assert.False(crumble.active);
		// Starting waitForDisable hides mRender and shows the crumble child at once, before any
		// frame runs.
		roca.StartCoroutine(roca.waitForDisable());
		Assert.True(!whole.active && crumble.active);
		// At 3 s the clip is at normalized time 0.75 and the crumble has sunk to local y -1. By
		// 5.6 s the rock object has been destroyed.
		Run(3);
		Assert.InRange(anim["Take 001"].normalizedTime, 0.74f, 0.76f);
		Assert.InRange(crumble.transform.localPosition.y, -1.01f, -0.99f);
		Run(2.6f);
		Assert.False(rock);
	}

	[Fact]
	public void WalkTestWalksToItsDestinySlowerWhenNearAndIdlesThere()
	{
		GameObject ant = Make("Ant");
		aaNavTest walk = Add<aaNavTest>(ant);
		walk.agent = Add<NavMeshAgent>(ant);
		walk.anim = Add<Animation>(ant);
		walk.destiny = Make("Destiny", null, 10).transform;
		walk.agent.Stop(true);
		Run(0.02f);
		// Far from the destiny at x 10, Move plays at speed 1. After 2.2 s, near the destiny, it
		// plays at 0.9 and Idle has not started. A second later the ant stands at x 10 and Idle
		// has begun.
		Assert.Equal(1, walk.anim["Move"].speed);
		Run(2.2f);
		Assert.Equal(0.9f, walk.anim["Move"].speed);
		Assert.Equal(0, walk.anim["Idle"].normalizedTime);
		Run(1);
		Assert.Equal(10, ant.transform.position.x);
		Assert.True(walk.anim["Idle"].normalizedTime > 0);
	}

	[Fact]
	public void BadPlantWakesOnlyFromSleepAndSleepsWhenThePlayerLeaves()
	{
		GameObject trigger = Make("Plant trigger");
		Body(trigger, 2, true);
		badPlant plant = Add<badPlant>(trigger);
		plant.mPlant = Add<EnemyControllerBadPlant>(Make("Plant"));
		// An ant on layer 11 entering the trigger leaves the plant at state 0.
		Body(Make("Ant", null, 0, 0, 0, 11));
		Run(0.04f);
		Assert.Equal(0, plant.mPlant.state);
		GameObject maya = Player(0, 0, 0);
		Run(0.04f);
		// The player's entry wakes the plant from 0 to 1. With the state set to 2, leaving sends
		// it back to 0. Re-entering while it is at 2 leaves it at 2.
		Assert.Equal(1, plant.mPlant.state);
		plant.mPlant.state = 2;
		maya.transform.position = new Vector3(0, 0, -20);
		Run(0.04f);
		Assert.Equal(0, plant.mPlant.state);
		plant.mPlant.state = 2;
		maya.transform.position = new Vector3(0, 0, 0);
		Run(0.04f);
		Assert.Equal(2, plant.mPlant.state);
	}

	[Fact]
	public void RotationFixTurnsTheLocalYawTo180()
	{
		GameObject parent = Make("Parent");
		parent.transform.localEulerAngles = new Vector3(0, 90, 0);
		GameObject statue = Make("Statue", parent);
		statue.transform.localEulerAngles = new Vector3(10, 40, 20);
		Add<correctRotation>(statue);
		Run(0.02f);
		Vector3 e = statue.transform.localEulerAngles;
		// The parent's 90 degree yaw has no effect: only the statue's local y becomes 180, and x
		// 10 and z 20 stay as set. Each angle is rounded to 3 places.
		Assert.Equal((10, 180, 20), (System.Math.Round(e.x, 3), System.Math.Round(e.y, 3), System.Math.Round(e.z, 3)));
	}

	[Fact]
	public void EnemiesAppearTogetherOnTheFirstPlayerEntry()
	{
		GameObject trigger = Make("Ambush");
		Body(trigger, 2, true);
		triggerAppearEnemies ambush = Add<triggerAppearEnemies>(trigger);
		ambush.mEnemis = new[] { Make("Wasp"), Make("Spider") };
		Body(Make("Ant", null, 0, 0, 0, 11));
		// The ant leaves both enemies hidden. The player's entry shows them together.
		Run(0.04f);
		Assert.All(ambush.mEnemis, enemy => Assert.False(enemy.active));
		GameObject maya = Player(0, 0, 0);
		Run(0.04f);
		Assert.All(ambush.mEnemis, enemy => Assert.True(enemy.active));
		// After one enemy is hidden again, leaving and re-entering does not show it, so the ambush
		// fires once.
		ambush.mEnemis[0].active = false;
		maya.transform.position = new Vector3(0, 0, -20);
		Run(0.04f);
		maya.transform.position = new Vector3(0, 0, 0);
		Run(0.04f);
		Assert.False(ambush.mEnemis[0].active);
	}
}
