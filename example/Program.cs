// The host's part for one scene, as the engine would do it: builds the tutorial pop-up's objects in
// the engine's stand-in, walks the heroine into the trigger, runs frames, presses a key, and prints
// each dialog line as it is typed and the voice clip it plays.
using UnityEngine;

static class Program
{
	/// <summary>
	/// A null parent leaves a root object.
	/// </summary>
	static GameObject Make(string name, GameObject parent)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent ? parent.transform : null;
		return g;
	}

	static void Main()
	{
		// With mLevel2 left empty, CurrentLevel gives "Meadow_1" at the end.
		GameGlobal.GetInstance().mStage = "Meadow";
		GameGlobal.GetInstance().mLevel = 1;

		GameObject maya = Make("Maya", null);
		maya.tag = "Player";
		maya.layer = 18;
		maya.AddComponent("MayaController");
		maya.AddComponent("Collider");
		// Her collider of radius 0.5 sits 20 units away, outside the trigger's reach of 2 + 0.5,
		// so nothing fires before frame 20.
		maya.transform.position = new Vector3(0, 0, -20);

		GameObject gameCamera = Make("00GameCamera", null);
		gameCamera.tag = "MainCamera";
		gameCamera.AddComponent("Camera");
		gameCamera.AddComponent("MayaCamera");
		Make("TextSound", Make("Sounds", gameCamera)).AddComponent("AudioSource");

		GameObject gui = Make("00GUIInGameCamera", null);
		gui.AddComponent("Camera");
		ButtonCall hud = (ButtonCall)gui.AddComponent("ButtonCall");
		GameObject text = Make("TutoText_maya", gui);
		TextMesh tutoText = (TextMesh)text.AddComponent("TextMesh");
		Make("Shadow", text).AddComponent("TextMesh");
		GameObject replay = Make("ReplayButton", gui);
		hud.tutoCollider = (Collider)replay.AddComponent("Collider");
		// While inactive, the replay collider fails every Raycast, so no click can set
		// tutoPressed.
		replay.active = false;

		GameObject spot = Make("Tutorial", null);
		Collider trigger = (Collider)spot.AddComponent("Collider");
		trigger.isTrigger = true;
		trigger.radius = 2;
		popUpTutorial tutorial = (popUpTutorial)spot.AddComponent("popUpTutorial");
		tutorial.dialog = new string[] { "Hello Maya! Follow the path to the meadow.", "Press any key when you are ready to go." };
		tutorial.lookAt = Make("LookHere", null).transform;
		tutorial.mayaLookAt = spot.transform;

		string said = "";
		AudioClip heard = null;
		// 400 frames of 0.02 s make 8 s of game time.
		for (int frame = 0; frame < 400; frame++)
		{
			// She is moved before this frame's Frame call, so she stands at distance 0 and that
			// call's Triggers sends OnTriggerEnter to the spot's scripts and to hers.
			if (frame == 20)
				maya.transform.position = spot.transform.position;
			// Each press lasts one Frame call, which clears the key at its end.
			if (frame == 150 || frame == 300)
				EngineLoop.Press(KeyCode.Space);
			EngineLoop.Frame(0.02f);

			// Only text equal to a whole dialog entry is printed, so partly typed text is skipped.
			if (tutoText.text != said && System.Array.IndexOf(tutorial.dialog, tutoText.text) >= 0)
				System.Console.WriteLine("Typed: " + tutoText.text);
			said = tutoText.text;
			// Nothing here adds an AudioSource to the spot, so voice stays null unless a script
			// adds one; the implicit bool check covers that.
			AudioSource voice = spot.GetComponent<AudioSource>();
			if (voice && voice.isPlaying && voice.clip != heard)
				System.Console.WriteLine("Voice clip: " + voice.clip.name);
			// Remembering the clip stops a clip that keeps playing from being printed every frame.
			heard = voice ? voice.clip : null;
		}
		System.Console.WriteLine("Tutorial closed: heroine free " + !maya.GetComponent<MayaController>().inTutorial + ", level now " + GameGlobal.GetInstance().CurrentLevel());
	}
}
