/*
 * Builds the tutorial pop-up, win screen and time-out screen with the objects each one looks up,
 * such as 00GameCamera/Sounds and 00GUIInGameCamera. The tests drive them with frames, EngineLoop
 * key presses and clicks, then check the camera, heroine, HUD, audio, the level to load and
 * GameGlobal. Tutorial, WinScreen and TimeOutScreen keep the objects later asserted in fields.
 * Reveal plays the host's part on the win screen by moving each newly shown chest, fruit or star
 * down one unit.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : Scene
{
	/// <summary>
	/// These fields are set by Tutorial or TimeOutScreen and read by the tests afterwards.
	/// </summary>
	private GameObject maya, gameCamera, hudButton, replay, label, spot;
	private TextMesh tutoText;
	private popUpTutorial tutorial;

	private void Tutorial(params string[] dialog)
	{
		// The culture is fixed to en-GB so voice clips come from Record/English. The language test
		// sets its own culture instead.
		CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
		maya = Player();
		gameCamera = Make("00GameCamera");
		gameCamera.tag = "MainCamera";
		Add<Camera>(gameCamera);
		Add<MayaCamera>(gameCamera);
		Add<AudioSource>(Make("TextSound", Make("Sounds", gameCamera)));
		GameObject gui = Make("00GUIInGameCamera");
		Add<Camera>(gui);
		ButtonCall hud = Add<ButtonCall>(gui);
		// The Pause button is the HUD part the tutorial hides while it runs and restores
		// afterwards.
		hud.buttons = new[] { hudButton = Make("Pause", gui) };
		GameObject text = Make("TutoText_maya", gui, 0, 0, 5);
		tutoText = Add<TextMesh>(text);
		Make("Shadow", text);
		// The replay button sits at x 3 and starts hidden. Its collider is the HUD's tutoCollider,
		// and the replay test clicks x 3 to press it.
		replay = Make("Replay", gui, 3, 0, 5);
		hud.tutoCollider = Body(replay);
		replay.active = false;
		// The tutorial turns off this camera-facing label's renderer while it runs.
		label = Make("Cherries");
		Add<FacingCamera>(label);
		Add<Renderer>(label);
		spot = Make("Tutorial");
		Body(spot, 2, true);
		tutorial = Add<popUpTutorial>(spot);
		tutorial.dialog = dialog;
		tutorial.lookAt = Make("Flower", null, 0, 1, 5).transform;
		tutorial.mayaLookAt = spot.transform;
		// Five frames pass before the heroine is moved onto the spot's trigger of radius 2, so her
		// arrival falls in a later frame than the setup.
		Run(0.1f);
		maya.transform.position = spot.transform.position;
	}

	[Fact]
	public void TutorialTypesEachLineWithItsVoiceThenGivesControlBack()
	{
		Tutorial("Hello Maya!", "Follow the path.");
		PaulFromA_to_B paul = Add<PaulFromA_to_B>(spot);
		paul.paul = Add<NavMeshAgent>(Make("Paul", null, -5));
		paul.pointB = Make("B", null, -5, 0, 5).transform;
		MayaController heroine = maya.GetComponent<MayaController>();
		AudioSource voice = null;
		// Within 0.3 s of entry the far clip plane reaches 150, the label and Pause button are
		// hidden and the heroine is locked. The camera also targets the flower and tilts to about
		// 348.7 degrees, and no text is shown yet.
		Run(0.3f);
		Assert.Equal(150, Camera.mainCamera.farClipPlane);
		Assert.False(label.GetComponent<Renderer>().enabled || hudButton.active);
		Assert.True(heroine.inTutorial);
		Assert.Same(tutorial.lookAt, gameCamera.GetComponent<MayaCamera>().target);
		Assert.Equal(348.7f, gameCamera.transform.localEulerAngles.x, 1);
		Assert.Equal("", tutoText.text);
		// Each Space press types the next line and plays its numbered clip from an AudioSource on
		// the spot, under Record/English/Meadow_1 in order from Maja_001.
		Run(1);
		EngineLoop.Press(KeyCode.Space);
		Run(0.3f);
		Assert.Equal("Hello Maya!", tutoText.text);
		voice = spot.GetComponent<AudioSource>();
		Assert.True(voice.isPlaying);
		Assert.Equal("Record/English/Meadow_1/Maja_001", voice.clip.name);
		EngineLoop.Press(KeyCode.Space);
		Run(0.5f);
		Assert.Equal("Follow the path.", tutoText.text);
		Assert.Equal("Record/English/Meadow_1/Maja_002", voice.clip.name);
		Run(1);
		// The Space after the last line ends the tutorial and undoes all of the above, with the
		// far plane back at 80. Paul has walked toward point B at z 5, and mLevel2 becomes "b".
		EngineLoop.Press(KeyCode.Space);
		Run(0.1f);
		Assert.Equal(80, Camera.mainCamera.farClipPlane);
		Assert.Equal("", tutoText.text);
		Assert.True(label.GetComponent<Renderer>().enabled && hudButton.active);
		Assert.False(heroine.inTutorial);
		Assert.Same(maya.transform, gameCamera.GetComponent<MayaCamera>().target);
		Assert.True(paul.paul.transform.position.z > 0);
		Assert.Equal("b", GameGlobal.GetInstance().mLevel2);
	}

	/// <summary>Another tutorial of the level runs between the first run and the replay.</summary>
	[Theory]
	[InlineData("Meadow", 1, "Hello Maya!|Bye.", "bb")]
	[InlineData("Forest", 3, "Hello Maya!", "bb")]
	public void TutorialRunsOnceOnEntryAndAgainFromTheReplayButtonNearItsSpot(string stage, int level, string lines, string level2)
	{
		GameGlobal.GetInstance().mStage = stage;
		GameGlobal.GetInstance().mLevel = level;
		Tutorial(lines.Split('|'));
		// Talk waits 1.6 s before each Space, one press per line, then runs one frame so the last
		// press takes effect.
		void Talk()
		{
			foreach (string line in tutorial.dialog)
			{
				Run(1.6f);
				EngineLoop.Press(KeyCode.Space);
			}
			Run(0.1f);
		}
		Talk();
		// 3.1 s after the first run the replay button shows. The added "b" is the other tutorial
		// from the summary.
		Run(3.1f);
		Assert.True(replay.active);
		GameGlobal.GetInstance().mLevel2 += "b";
		// Leaving the spot hides the button within 0.6 s. Returning shows it again without
		// restarting the tutorial, so the far plane stays at 80.
		maya.transform.position = new Vector3(0, 0, -20);
		Run(0.6f);
		Assert.False(replay.active);
		maya.transform.position = spot.transform.position;
		Run(1.1f);
		Assert.Equal(80, Camera.mainCamera.farClipPlane);
		Assert.True(replay.active);
		// Clicking the button restarts the same dialog. After it, both stages end at the far plane
		// of 80 and mLevel2 "bb".
		EngineLoop.Click(new Vector3(3, 0, 0));
		Run(0.3f);
		Assert.Equal(150, Camera.mainCamera.farClipPlane);
		Assert.True(maya.GetComponent<MayaController>().inTutorial);
		Talk();
		Assert.Equal((80, level2), (Camera.mainCamera.farClipPlane, GameGlobal.GetInstance().mLevel2));
	}

	/// <summary>One line per clip heard, "-" where the line is silent.</summary>
	[Theory]
	[InlineData("Stinger", 0, "", "Maja_093 Maja_094 Maja_095", "b")]
	[InlineData("Bird", 0, "", "Maja_099 Maja_100 Maja_101", "")]
	[InlineData("Meadow", 3, "bbbb", "Maja_038 - Maja_039 Maja_040 -", "bbbbb")]
	[InlineData("Meadow", 1, "", "Maja_001 Maja_002 Maja_003 Maja_004 Maja_005 - - Maja_006 Maja_007 Maja_008 Maja_009 -", "b")]
	public void TutorialVoiceFollowsTheStagesClipList(string stage, int level, string level2Before, string clips, string level2)
	{
		GameGlobal.GetInstance().mStage = stage;
		GameGlobal.GetInstance().mLevel = level;
		GameGlobal.GetInstance().mLevel2 = level2Before;
		string[] lines = clips.Split(' ');
		// Each line gets the text "Line n.". After 1.6 s the loop records the last path part of
		// the playing clip, or "-" if none is playing, then presses Space.
		Tutorial(lines.Select((clip, line) => "Line " + line + ".").ToArray());
		List<string> heard = new List<string>();
		for (int line = 0; line < lines.Length; line++)
		{
			Run(1.6f);
			AudioSource voice = spot.GetComponent<AudioSource>();
			heard.Add(voice.isPlaying ? voice.clip.name.Split('/').Last() : "-");
			EngineLoop.Press(KeyCode.Space);
		}
		// The final mLevel2 gains one "b" in every case except Bird, which adds none.
		Assert.Equal((clips, level2), (string.Join(" ", heard), GameGlobal.GetInstance().mLevel2));
	}

	[Theory]
	[InlineData("ru-RU", "", "none", "Russian")]
	[InlineData("ru-RU", "zh-Hans", "none", "English")]
	[InlineData("ru-RU", "", "German", "German")]
	public void VoiceLanguageIsTheMachinesWhenRecordedElseEnglishAndIsKept(string culture, string preferred, string forced, string language)
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		EngineLoop.prefs["language"] = preferred;
		GameGlobal.GetInstance().mGameProgress.mForcedLanguage = forced;
		popUpTutorial voices = Add<popUpTutorial>(Make("Tutorial"));
		// The three cases show ru-RU giving Russian with no stored preference, a stored zh-Hans
		// giving English, and a forced German winning. The chosen language is then written back to
		// mForcedLanguage. The first path from InitRecord names clip Maja_007 under
		// Record/<language>/Meadow_1.
		Assert.Equal("Record/" + language + "/Meadow_1/Maja_007", voices.InitRecord(7, 7, 10)[0]);
		Assert.Equal(language, GameGlobal.GetInstance().mGameProgress.mForcedLanguage);
	}

	private AudioSource gameAmbient;

	private rewardWin WinScreen(int cherries)
	{
		// cherryTemp holds the cherries to reward. The screen stays inactive while its fields are
		// wired and is activated only at the end.
		GameGlobal.GetInstance().mGameProgress.cherryTemp = cherries;
		Application.loadedLevel = 4;
		GameObject sounds = Make("Sounds", Make("00GameCamera"));
		gameAmbient = Add<AudioSource>(Make("Ambient", sounds));
		Add<AudioSource>(Make("click", sounds));
		GameObject screen = Make("WinScreen");
		screen.active = false;
		Add<Camera>(screen);
		Add<Animation>(Make("Plano1x1", screen));
		GameObject loading = Make("loadingMaya", screen);
		Add<Renderer>(loading);
		Add<Animation>(loading);
		rewardWin win = Add<rewardWin>(screen);
		Collider Button(string name, float x)
		{
			GameObject b = Make(name, screen, x, 0, 5);
			Add<Renderer>(b);
			return Body(b);
		}
		win.next = Button("Next", -2);
		win.reload = Button("Reload", 0);
		win.menu = Button("Menu", 2);
		win.menu2 = Add<Renderer>(Make("Menu2", screen));
		win.chest01 = Make("chest01", screen);
		win.chest02 = Make("chest02", screen);
		win.fruit = Make("fruit", screen);
		win.particle01 = win.particle02 = win.particle03 = Add<ParticleSystem>(Make("Sparks", screen));
		win.cuencoAnim = win.maya = win.paul = Add<Animation>(Make("Bowl", screen));
		win.star01 = Add<Animation>(Make("star01", screen));
		win.star02 = Add<Animation>(Make("star02", screen));
		win.star03 = Add<Animation>(Make("star03", screen));
		win.r1 = win.r2 = win.r3 = win.ambient = Add<AudioSource>(Make("WinSounds", screen));
		screen.active = true;
		return win;
	}

	/// <summary>The host's part: each chest or fruit shown falls; the reveals and stars in the order they show.</summary>
	private static List<string> Reveal(rewardWin win, float seconds)
	{
		List<string> shown = new List<string>();
		// Every 0.02 s frame, each object is recorded the first time it is active and moved to
		// local y -1.
		for (int i = 0; i < seconds / 0.02f; i++)
		{
			foreach (GameObject g in new[] { win.chest02, win.chest01, win.fruit, win.star01.gameObject, win.star02.gameObject, win.star03.gameObject })
				if (g.active && !shown.Contains(g.name))
				{
					shown.Add(g.name);
					g.transform.localPosition = new Vector3(0, -1, 0);
				}
			Run(0.02f);
		}
		return shown;
	}

	[Theory]
	[InlineData(3, "chest02 star01 chest01 star02 fruit star03")]
	[InlineData(2, "chest01 star01 fruit star02")]
	[InlineData(1, "fruit star01")]
	[InlineData(0, "")]
	public void WinScreenRevealsOneStarForEachCherryThenShowsItsButtons(int cherries, string reveals)
	{
		rewardWin win = WinScreen(cherries);
		Run(0.02f);
		// On the first frame no star or button is visible.
		Assert.False(win.star01.gameObject.active || win.next.renderer.enabled || win.menu.collider.enabled);
		// With n cherries, the last n of chest02, chest01 and fruit show in turn, each followed by
		// its star. After that the buttons appear, the game ambient is silent and the win ambient
		// is near full volume.
		Assert.Equal(reveals, string.Join(" ", Reveal(win, 7)));
		Assert.True(gameAmbient.volume <= 0 && win.ambient.volume > 0.99f);
		Assert.True(win.next.renderer.enabled && win.reload.collider.enabled && win.menu.renderer.enabled);
		// Switching the screen off and on, with the fallen objects put back at their origin,
		// replays the same reveal.
		win.gameObject.active = false;
		Run(0.02f);
		foreach (GameObject fallen in new[] { win.chest02, win.chest01, win.fruit })
			fallen.transform.localPosition = new Vector3();
		win.gameObject.active = true;
		Run(0.02f);
		Assert.Equal(reveals, string.Join(" ", Reveal(win, 7)));
	}

	/// <summary>
	/// x selects the button clicked: -2 is Next, 0 is Reload and 2 is Menu, while 9 presses Escape
	/// instead. The clicks on every button afterwards must change nothing, so only the first choice
	/// counts.
	/// </summary>
	[Theory]
	[InlineData(-2, "5", "", 2)]
	[InlineData(0, "4", "", 1)]
	[InlineData(2, "Main_GUI", "bb", 1)]
	[InlineData(9, "Main_GUI", "bb", 1)]
	public void WinScreenTakesOneChoiceNextReplayMenuOrEscape(float x, string loaded, string level2, int level)
	{
		rewardWin win = WinScreen(0);
		GameGlobal.GetInstance().mLevel2 = "bb";
		Reveal(win, 1.5f);
		if (x == 9)
			EngineLoop.Press(KeyCode.Escape);
		else
			EngineLoop.Click(new Vector3(x, 0, 0));
		Run(0.1f);
		foreach (float other in new float[] { -2, 0, 2 })
		{
			EngineLoop.Click(new Vector3(other, 0, 0));
			Run(0.02f);
		}
		// Next loads "5" and raises mLevel to 2, and Reload loads "4". Each of those clears
		// mLevel2. Menu and Escape keep "bb" and load Main_GUI. Every choice lowers the listener
		// volume.
		Assert.Equal((loaded, level2, level), (EngineLoop.levelToLoad, GameGlobal.GetInstance().mLevel2, GameGlobal.GetInstance().mLevel));
		Assert.True(AudioListener.volume < 1);
	}

	[Theory]
	[InlineData("Meadow", 4, "Meadow", 5)]
	[InlineData("Stinger", 5, "Pond", 1)]
	[InlineData("Pond", 5, "Forest", 1)]
	[InlineData("Stinger", 0, "Pond", 1)]
	[InlineData("Meadow", 0, "Meadow", 0)]
	public void NextLevelGoesUpOrOnToTheNextStage(string stage, int level, string nextStage, int nextLevel)
	{
		GameGlobal.GetInstance().mStage = stage;
		GameGlobal.GetInstance().mLevel = level;
		// The cases expect Meadow 4 to become Meadow 5, Stinger at 5 or 0 and Pond at 5 to move to
		// the next stage at level 1, and Meadow 0 to stay unchanged.
		Add<rewardWin>(Make("WinScreen")).SetLevelVaribleForSound();
		Assert.Equal((nextStage, nextLevel), (GameGlobal.GetInstance().mStage, GameGlobal.GetInstance().mLevel));
	}

	private timeOutWin TimeOutScreen(out Animation overlay)
	{
		// loadedLevel 3 is the level Reload loads. The HUD and patrol cameras are the ones the
		// screen switches off.
		Application.loadedLevel = 3;
		GameObject sounds = Make("Sounds", Make("00GameCamera"));
		gameAmbient = Add<AudioSource>(Make("Ambient", sounds));
		Add<AudioSource>(Make("sc10", sounds));
		Add<AudioSource>(Make("click", sounds));
		GameObject hud = Make("00GUIInGameCamera");
		Add<Camera>(hud);
		Add<ButtonCall>(hud);
		Add<Camera>(Make("00Camera_Patrol"));
		maya = Player();
		GameObject screen = Make("TimeOut");
		Add<Camera>(screen);
		GameObject plane = Make("Plano1x1", screen);
		overlay = Add<Animation>(plane);
		Make("Loading", plane).active = false;
		timeOutWin timeOut = Add<timeOutWin>(screen);
		timeOut.reload = Body(Make("Reload", screen, -2, 0, 5));
		timeOut.menu = Body(Make("Menu", screen, 2, 0, 5));
		return timeOut;
	}

	[Fact]
	public void TimeOutHoldsItsOverlayLocksTheHeroineAndReplaysMeadowOneWithB()
	{
		TimeOutScreen(out Animation overlay);
		// Between 0.85 and 1.1 s the screen locks the heroine. Its overlay clip is then held at
		// time 0.1 with speed 0, both cameras are off, the ambient is silent and sc10 plays.
		Run(0.85f);
		Assert.False(maya.GetComponent<MayaController>().inTutorial);
		Run(0.25f);
		Assert.Equal((0.1f, 0f), (overlay["cameraTransitionIN"].normalizedTime, overlay["cameraTransitionIN"].speed));
		Assert.True(maya.GetComponent<MayaController>().inTutorial);
		Assert.False(GameObject.Find("00GUIInGameCamera").GetComponent<Camera>().enabled || GameObject.Find("00Camera_Patrol").GetComponent<Camera>().enabled);
		Assert.True(gameAmbient.volume <= 0 && GameObject.Find("00GameCamera/Sounds/sc10").GetComponent<AudioSource>().isPlaying);
		// Reload in Meadow 1 sets mLevel2 to "b", loads "3" and makes the Loading child findable.
		EngineLoop.Click(new Vector3(-2, 0, 0));
		Run(0.02f);
		Assert.Equal(("b", "3"), (GameGlobal.GetInstance().mLevel2, EngineLoop.levelToLoad));
		Assert.True(GameObject.Find("TimeOut/Plano1x1/Loading"));
	}

	[Theory]
	[InlineData("Pond", 1, -2, "", "3")]
	[InlineData("Meadow", 1, 2, "bb", "Main_GUI")]
	[InlineData("Meadow", 1, 9, "bb", "Main_GUI")]
	public void TimeOutReplayClearsTheLevelSuffixElsewhereAndMenuOrEscapeLoadsTheMenu(string stage, int level, float x, string level2, string loaded)
	{
		GameGlobal.GetInstance().mStage = stage;
		GameGlobal.GetInstance().mLevel = level;
		GameGlobal.GetInstance().mLevel2 = "bb";
		TimeOutScreen(out Animation overlay);
		Run(1.2f);
		if (x == 9)
			EngineLoop.Press(KeyCode.Escape);
		else
			EngineLoop.Click(new Vector3(x, 0, 0));
		Run(0.02f);
		// Elsewhere Reload clears mLevel2 and loads "3". Menu and Escape keep "bb" and load
		// Main_GUI.
		Assert.Equal((level2, loaded), (GameGlobal.GetInstance().mLevel2, EngineLoop.levelToLoad));
	}
}
