/*
 * Runs one tutorial dialog for this object. It starts when a collider on layer 18 enters the
 * trigger, or when the tutorial button is pressed near mayaLookAt once the dialog has already
 * played. A start hides every FacingCamera renderer and hands Maya and the camera to tutorial
 * targets. processDialog then shows the lines of dialog one by one on key presses, typing each
 * through addText and playing a voice clip whose Resources path comes from InitRecord. The static
 * soundTalks list is shared by every instance and rebuilt by Start, InitRecord and processDialog.
 * inTutorial blocks a new start until exitDialog clears it three seconds after the last line.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;

[Serializable]
public class popUpTutorial : MonoBehaviour {

	private MayaCamera mCamera;
	private ButtonCall gui;
	private MayaController maya;
	private TextMesh tutoText;
	public string[] dialog;
	/// <summary>
	/// True while the current line is on screen; processDialog clears it on a tap so the next frame
	/// starts the next line.
	/// </summary>
	private bool inDialog;
	/// <summary>
	/// Set by either start path and cleared only at the end of exitDialog, so it blocks overlapping
	/// runs.
	/// </summary>
	private bool inTutorial;
	public Transform lookAt;
    public Transform mayaLookAt;
    public bool correctY = false;
	/// <summary>
	/// Set on the first qualifying trigger entry, so the trigger starts the tutorial at most once
	/// per instance; replays go through secondTime and showTutorial instead.
	/// </summary>
	private bool once;
	/// <summary>
	/// Counts runs. secondTime does nothing until it is above zero, and processDialog treats the
	/// value 1 as the first run.
	/// </summary>
	private int numTutos;
	private AudioSource textSound;
	/// <summary>
	/// The attribute applies to soundTalks. The field is static, so every instance in the scene
	/// reads and overwrites the same list of clip paths.
	/// </summary>
	[NonSerialized]

    private static ArrayList soundTalks;

    public bool shouldRepeat = true;

	
	/// <summary>
	/// Both delegates start as empty bodies, so they can be invoked without a null check.
	/// </summary>
	public delegate void MyDelegate(); 
	/// <summary>
	/// Invoked each time a tap advances the dialog, before the line index moves on.
	/// </summary>
	public MyDelegate @delegate = delegate() {};
	/// <summary>
	/// Invoked right after processDialog is started. processDialog has already run up to its first
	/// yield by then, so the first line is set up before it.
	/// </summary>
	public MyDelegate delegateTrigger = delegate() {};
	
	
	/// <summary>
	/// A hidden copy of the tutorial text object, filled in Start with the whole translated dialog.
	/// </summary>
	private TextMesh tutoTextPreLoad;
	private bool preLoad;
	/// <summary>
	/// Captured when a tutorial starts and re-enabled in exitDialog, so exitDialog relies on one of
	/// the start paths having filled it.
	/// </summary>
	private FacingCamera[] guiTexts;
	
	/// <summary>
	/// Looks up the scene objects by name or tag, builds the clip list for the current stage or
	/// level, prepares the hidden text copy and, if shouldRepeat is set, starts the replay watcher.
	/// If a named object is missing, Find returns null and the GetComponent call throws.
	/// </summary>
	public void Start () {

        Resources.UnloadUnusedAssets();

		mCamera = (MayaCamera) Camera.mainCamera.GetComponent(typeof(MayaCamera));
		gui = (ButtonCall) GameObject.Find("00GUIInGameCamera").GetComponent(typeof(ButtonCall));
		maya = (MayaController) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(MayaController));
		tutoText = (TextMesh) GameObject.Find("00GUIInGameCamera/TutoText_maya").GetComponent(typeof(TextMesh));
		
		textSound = (AudioSource) GameObject.Find("00GameCamera/Sounds/TextSound").GetComponent(typeof(AudioSource));

        Debug.Log("Stage before load: " + GameGlobal.GetInstance().CurrentLevel());

        soundTalks = new ArrayList();
		
		// The stage checks win over the per-level switch. For example, the Stinger stage gets
		// paths for clips 93 to 95, three entries. A level that matches nothing keeps the empty
		// list made just above.
		if(GameGlobal.GetInstance().mStage == "Stinger")
			soundTalks = InitRecord(93, 95, 100);
		else if(GameGlobal.GetInstance().mStage == "Bird")
			soundTalks = InitRecord(99, 101, 100);
		else if(GameGlobal.GetInstance().mStage == "Ending")
			soundTalks = InitRecord(85, 89, 100);
		else
		{
			switch(GameGlobal.GetInstance().CurrentLevel())
			{
				case "Meadow_1": soundTalks = InitRecord(1, 9, 10); break;
				case "Meadow_1b": soundTalks = InitRecord(10, 13, 1000); break;
				
				case "Meadow_1bb": soundTalks = InitRecord(14, 19, 10); break;
				
				
				case "Meadow_1bbb": soundTalks = InitRecord(104, 107, 10); break;
				
				
				case "Meadow_2": soundTalks = InitRecord(23, 24, 100); break;
				
				
				case "Meadow_3": soundTalks = InitRecord(25, 26, 100); break;
				
				case "Meadow_4": soundTalks = InitRecord(41, 46, 100); break;
				
				
				case "Pond_1": soundTalks = InitRecord(47, 51, 100); break;
				
				case "Pond_1b": soundTalks = InitRecord(52, 54, 100); break;
				
				case "Pond_2": soundTalks = InitRecord(55, 58, 100); break;
				
				case "Pond_3": soundTalks = InitRecord(61, 67, 100); break;
				
				
				case "Pond_3b": soundTalks = InitRecord(68, 70, 100); break;
				
				
				case "Forest_2": soundTalks = InitRecord(71, 73, 100); break;
				
				case "Forest_3bb": soundTalks = InitRecord(80, 84, 100); break;
			}
		}
		
		
		// Clones the tutorial text object onto layer 10, together with its first child, and shifts
		// it 100 units in local z and y.
		GameObject textRef = GameObject.Find("00GUIInGameCamera/TutoText_maya");
		GameObject newText = (GameObject) Instantiate(textRef, textRef.transform.position, textRef.transform.rotation);	
		
		newText.layer = 10;
		newText.transform.GetChild(0).gameObject.layer = 10;
		
		Vector3 textPosition = newText.transform.localPosition;
		textPosition.z = (textPosition.z + 100);
		newText.transform.localPosition = textPosition;
	
		textPosition = newText.transform.localPosition;
		textPosition.y = (textPosition.y + 100);
		newText.transform.localPosition = textPosition;
        tutoTextPreLoad = (TextMesh)newText.GetComponent(typeof(TextMesh));
		tutoTextPreLoad.text = "test";
		preLoad = true;
        if (preLoad)
        {
            // Appends every translated line to the clone's text, so it holds the whole dialog at
            // once after "test".
            for (int i = 0; i < dialog.Length; i++)
            {
                tutoTextPreLoad.text = tutoTextPreLoad.text + GameGlobal.GetInstance().mTranslate.translate(dialog[i]);
            }

        }



           // secondTime loops for the life of this object, so replays only work if shouldRepeat is
           // true when Start runs.
           if(shouldRepeat)
                StartCoroutine(secondTime());  
	}

    /// <summary>
    /// Clears the shared list and fills it with one path for each clip number from "from" through
    /// "count" inclusive, so "count" is the last number rather than a length. InitRecord(1, 9, 10)
    /// gives nine paths. The same list object is returned, so callers that assign the result keep
    /// the same reference. Each pass also makes sure this object has an AudioSource.
    /// </summary>
    public ArrayList InitRecord(int from, int count, int minDis)
    {
        if (soundTalks == null)
           soundTalks = new ArrayList();
        else
            soundTalks.Clear();

        for (int i = from; i <= count; ++i)
        {
            {
                AudioSource source = (AudioSource)gameObject.GetComponent("AudioSource");
                if (source == null)
                {
                    source = (AudioSource)gameObject.AddComponent("AudioSource");
                }
            }

            // Pads the clip number to three digits: 7 becomes Maja_007, 42 becomes Maja_042 and
            // 104 becomes Maja_104.
            String name = "Maja_";
            int numDigits = i.ToString().Length;
            if (numDigits == 1)
            {
                name = name + "00" + i;
            }
            else if (numDigits == 2)
            {
                name = name + "0" + i;
            }
            else if (numDigits == 3)
            {
                name = name + i;
            }


            // Works out the folder language. With no forced language yet, the system language is
            // used, or Chinese when the language preference is zh-Hans or zh-Hant. English,
            // Russian or German is stored and used. Anything else, Chinese included, stores
            // English and keeps the English folder. Later passes take the else branch, because the
            // value is no longer "none".
            String language = "English";
            if (GameGlobal.GetInstance().mGameProgress.mForcedLanguage == "none")
            {
                            string preferedLanguage = Application.systemLanguage.ToString(); 
                if (PlayerPrefs.GetString("language") == "zh-Hans") preferedLanguage = "Chinese";
                if (PlayerPrefs.GetString("language") == "zh-Hant") preferedLanguage = "Chinese";
       		
                if (preferedLanguage == "English")
                {
                    GameGlobal.GetInstance().mGameProgress.mForcedLanguage = preferedLanguage;
                    language = preferedLanguage;
                }
      		
                else if (preferedLanguage == "Russian")
                {
                    GameGlobal.GetInstance().mGameProgress.mForcedLanguage = preferedLanguage;
                    language = preferedLanguage;
                }
                else if (preferedLanguage == "German")
                {
                    GameGlobal.GetInstance().mGameProgress.mForcedLanguage = preferedLanguage;
                    language = preferedLanguage;
                }
                else
                    GameGlobal.GetInstance().mGameProgress.mForcedLanguage = "English";     
            }
            else
            {          
                // A forced value other than these three leaves the folder as English.
                if (GameGlobal.GetInstance().mGameProgress.mForcedLanguage == "Russian" || GameGlobal.GetInstance().mGameProgress.mForcedLanguage == "English" || GameGlobal.GetInstance().mGameProgress.mForcedLanguage == "German")
                    language = GameGlobal.GetInstance().mGameProgress.mForcedLanguage;
            }

            // For example, German, level Meadow_1 and clip 3 give Record/German/Meadow_1/Maja_003.
            String clipPath = "Record/" + language + "/" + GameGlobal.GetInstance().CurrentLevel() + "/" + name;

            Debug.Log(clipPath);
            soundTalks.Add(clipPath);
        }

        return soundTalks;
    }
	
	
	/// <summary>
	/// Runs as a coroutine. Only layer 18 colliders count, and only when this instance has never
	/// fired and no tutorial is running. It hides the FacingCamera renderers, plays the notify
	/// sound, waits 0.1 s between handing off the GUI and Maya and the camera, then starts
	/// processDialog.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider other)
	{
		if(other.gameObject.layer == 18)
		{
			if(once)
				yield break;
			if(inTutorial)
				yield break;
				
			inTutorial = true;
			numTutos ++;
			once = true;
	
			guiTexts = (FacingCamera[]) FindObjectsOfType(typeof(FacingCamera));
			
			
			// Each FacingCamera's own renderer and its first child's renderer are turned off.
			// exitDialog turns the same ones back on.
			for(int i = 0; i < guiTexts.Length; i ++)
			{
				if (guiTexts[i].transform.GetComponent<Renderer>())
					guiTexts[i].transform.GetComponent<Renderer>().enabled = false;
				if (guiTexts[i].transform.childCount > 0 && guiTexts[i].transform.GetChild(0).GetComponent<Renderer>())
					guiTexts[i].transform.GetChild(0).GetComponent<Renderer>().enabled = false;
			}
			
			
			// Narrowed for the tutorial; exitDialog sets it back to 80.
			Camera.mainCamera.farClipPlane = 150;
			
			if (GameObject.Find("00GameCamera/Sounds/tipNotify"))
				GameObject.Find("00GameCamera/Sounds/tipNotify").GetComponent<AudioSource>().Play();
				
			tutoText.text = "";
			
			yield return new WaitForSeconds(0.1f);
			
	
		
			StartCoroutine(gui.showTutorial());
			maya.enterTutorial(mayaLookAt);
			StartCoroutine(mCamera.changeTarget(lookAt));
			yield return new WaitForSeconds(0.1f);
			
			if(correctY)
			{
				// Sets the look target's local yaw to 34 degrees; exitDialog puts it back to 0.
				Vector3 lookAngles = mayaLookAt.localEulerAngles;
				lookAngles.y = 34;
				mayaLookAt.localEulerAngles = lookAngles;
			}
			
	
	
	
			StartCoroutine(processDialog());
		
			delegateTrigger();
		}
		
	}
	
	/// <summary>
	/// Polls forever. Before the first run it only yields. Afterwards it waits, checking every 0.5
	/// s, until Maya's squared distance to mayaLookAt is 30 or less, which is about 5.48 units.
	/// While she stays that close, it shows the tutorial collider and checks the button flag each
	/// frame, then hides the collider when she leaves.
	/// </summary>
	public IEnumerator secondTime () 
	{
		
			while(true)
			{
				
				
				if(numTutos > 0)
				{
					float mDistance = (maya.transform.position - mayaLookAt.position).sqrMagnitude;
					while(mDistance > 30)
					{
						mDistance = (maya.transform.position - mayaLookAt.position).sqrMagnitude;
					 	
						yield return new WaitForSeconds(0.5f);
					}		
				
					
					gui.tutoCollider.gameObject.active = true;
					while(mDistance < 30)
					{
						mDistance = (maya.transform.position - mayaLookAt.position).sqrMagnitude;
						if(gui.tutoPressed)
						{
							// The flag is consumed before the tutorial starts. showTutorial
							// returns at once while inTutorial is set, so a press during a run or
							// during exitDialog's 3-second wait has no further effect.
							gui.tutoPressed = false;
							StartCoroutine(showTutorial());
						}
						yield return null;
					}
					gui.tutoCollider.gameObject.active = false;
				}
					
				yield return null;
			}
		

	}
	
	
	/// <summary>
	/// The same start sequence as OnTriggerEnter, without the layer and once checks. It raises
	/// numTutos, so a replay has a value of 2 or more and skips the first-run-only branches in
	/// processDialog.
	/// </summary>
	public IEnumerator showTutorial () 
	{

			
			if(inTutorial)
				yield break;
				
			inTutorial = true;
			numTutos ++;
			
	
			guiTexts = (FacingCamera[]) FindObjectsOfType(typeof(FacingCamera));
			for(int i = 0; i < guiTexts.Length; i ++)
			{
				if (guiTexts[i].transform.GetComponent<Renderer>())
					guiTexts[i].transform.GetComponent<Renderer>().enabled = false;
				if (guiTexts[i].transform.childCount > 0 && guiTexts[i].transform.GetChild(0).GetComponent<Renderer>())
					guiTexts[i].transform.GetChild(0).GetComponent<Renderer>().enabled = false;
			}
			
			Camera.mainCamera.farClipPlane = 150;
			
			if (GameObject.Find("00GameCamera/Sounds/tipNotify"))
				GameObject.Find("00GameCamera/Sounds/tipNotify").GetComponent<AudioSource>().Play();
				
			tutoText.text = "";
			
			yield return new WaitForSeconds(0.1f);
			
	
		
			StartCoroutine(gui.showTutorial());
			maya.enterTutorial(mayaLookAt);
			StartCoroutine(mCamera.changeTarget(lookAt));
			yield return new WaitForSeconds(0.1f);
			
			if(correctY)
			{
				Vector3 lookAngles = mayaLookAt.localEulerAngles;
				lookAngles.y = 34;
				mayaLookAt.localEulerAngles = lookAngles;
			}
			
	
	
	
			StartCoroutine(processDialog());
			
			
			delegateTrigger();
	}
	
	
	/// <summary>
	/// Starts the camera's changeTarget coroutine on this component with the given transform.
	/// </summary>
	public void changeTarget(Transform mTransform){

		
		StartCoroutine(mCamera.changeTarget(mTransform));
	}
	
	/// <summary>
	/// Steps through the dialog once per frame. numDialog is the line index, mTapTime the seconds
	/// since the line was shown or last advanced, and inDialog whether the line is already on
	/// screen. A new line is set up only when inDialog is false. The first line uses its own clip
	/// setup, and later lines pick a clip through the per-level switch.
	/// </summary>
	public IEnumerator processDialog () 
	{
		AudioSource soundTalk = null;
		
		// With no lines it returns before any line, tap or exit handling.
		if(dialog.Length == 0)
			yield break;
		
		int numDialog = 0;
		float mTapTime = 0;
		inDialog = false;
		while(true)
		{
			if(!inDialog && dialog.Length > numDialog)
			{

                Debug.Log("Stage: " + GameGlobal.GetInstance().CurrentLevel());
				inDialog = true;
				
				bool talking = false;
				// For the first line, it gets or adds the AudioSource. Bird_0 and Bird_0b rebuild
				// the list here, and both load clip 0 of the new range.
				if(numDialog == 0)
				{
					{
						soundTalk = (AudioSource)gameObject.GetComponent("AudioSource");
						if (soundTalk == null)
						{
							soundTalk = (AudioSource)gameObject.AddComponent("AudioSource");
						}
                        switch (GameGlobal.GetInstance().CurrentLevel())
                        {

                            case "Bird_0":
                                soundTalks = InitRecord(99, 101, 100);
                                soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Bird_0b":
                                soundTalks = InitRecord(102, 103, 100);
                                soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;                            

                        }
					}           
					soundTalk.minDistance = 100;
					
					// Some levels rebuild the clip list here just before the first line plays.
					// These calls overwrite the shared list for the rest of this dialog. An empty
					// list, a level missing from Start's switch, still reaches them.
					if (numDialog < soundTalks.Count || soundTalks.Count == 0)
					{
                        switch (GameGlobal.GetInstance().CurrentLevel())
                        {

                            case "Meadow_1": case "Meadow_4": case "Pond_1":
                            case "Pond_1b": case "Pond_2": case "Pond_3":
                            case "Pond_3b": case "Forest_2":
                            case "Stinger_0": case "Ending_0":
                            case "Meadow_1b": soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Meadow_1bb": soundTalks = InitRecord(14, 19, 100); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Meadow_1bbb": soundTalks = InitRecord(104, 107, 100); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Meadow_1bbbb": soundTalks = InitRecord(20, 22, 10); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Meadow_1bbbbb": soundTalks = InitRecord(90, 92, 10); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Meadow_2": case "Meadow_3": soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Meadow_3b": soundTalks = InitRecord(27, 33, 100); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Meadow_3bb": soundTalks = InitRecord(34, 35, 100); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Meadow_3bbb": soundTalks = InitRecord(36, 37, 100); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Meadow_3bbbb": soundTalks = InitRecord(38, 40, 1000); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Pond_2b": soundTalks = InitRecord(59, 60, 100); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            // Forest_3 keeps its first line silent, so it gets the typing click
                            // instead.
                            case "Forest_3": talking = false; break;
                            case "Forest_3bb": soundTalks = InitRecord(80, 84, 100); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;
                            case "Stinger_0b": soundTalks = InitRecord(96, 98, 100); soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true; break;


                        }
					}
					// These checks run on the untranslated line, so they match in any language. A
					// match sets mLevel2, rebuilds the list and replaces the clip the switch
					// picked. Because numDialog is 0 here, it loads the first clip of the new
					// range; for example, "Soldier Ants!" loads Maja_038. The longer "Soldiers
					// Ant" phrase is tested before "Soldier Ants!".
					if (talking)
					{
						Debug.Log(dialog[numDialog]);
						
						if (dialog[numDialog].Contains("Did you know that you can"))
						{
                            GameGlobal.GetInstance().mLevel2 = "bbb";
                            soundTalks = InitRecord(104, 107, 10);
							soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip;

						}
						else if (dialog[numDialog].Contains("Wow! Hey boys did you see that!"))
						{

                            GameGlobal.GetInstance().mLevel2 = "bb";
                            soundTalks = InitRecord(14, 19, 10);
							soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip;

						}
						else if (dialog[numDialog].Contains("Maya, it seems that the bridge is broken."))
						{

                            GameGlobal.GetInstance().mLevel2 = "b";
                            soundTalks = InitRecord(27, 33, 10);
							soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip;

						}
						else if (dialog[numDialog].Contains("Congratulations Maya!"))
						{
                            GameGlobal.GetInstance().mLevel2 = "bb";
							soundTalks = InitRecord(34, 35, 10);
							soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip;
						}
						else if (dialog[numDialog].Contains("Soldiers Ant behind the door!"))
						{
                            GameGlobal.GetInstance().mLevel2 = "bbb";
                            soundTalks = InitRecord(36, 37, 10);
							soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip;
						}
						else if (dialog[numDialog].Contains("Soldier Ants!"))
						{
                            GameGlobal.GetInstance().mLevel2 = "bbbb";
                            soundTalks = InitRecord(38, 40, 10);
							soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip;
						}
						
						
						// Reached only when the switch found a level, so unmatched levels skip
						// these overrides entirely.
						soundTalk.Play();
					}
                    // This runs for a one-line dialog in Forest level 3, on its first run. It sets
                    // mLevel2 to "b" and prepares clips 74 to 79 for later use.
                    if (dialog.Length == 1 && numTutos == 1 && GameGlobal.GetInstance().mStage == "Forest" && GameGlobal.GetInstance().mLevel == 3)
					{
                        GameGlobal.GetInstance().mLevel2 = "b";
                        soundTalks = InitRecord(74, 79, 100);
					}
					
					// wait is true, so the first line appears after a one-second pause. talking
					// suppresses the per-character click.
					StartCoroutine(addText(GameGlobal.GetInstance().mTranslate.translate(dialog[numDialog]), true, talking));	

				}
				else
				{
					// Later lines stop the previous clip first. Levels missing from this switch
					// stay silent and fall back to the typing click.
					soundTalk.Stop();
					soundTalk.minDistance = 100;
                    switch (GameGlobal.GetInstance().CurrentLevel())
                    {

                        case "Meadow_1":
                            // In Meadow_1, lines 5 and 6 have no recording. Lines 7 to 11
                            // therefore use the clip two places earlier; for example, line 7 plays
                            // soundTalks[5]. A line past the last clip is silent.
                            if (numDialog == 5 || numDialog == 6 || numDialog - 2 >= soundTalks.Count) talking = false;
                            else
                            {
                                if (numDialog == 7 || numDialog == 8 || numDialog == 9 || numDialog == 10 || numDialog == 11)
                                    soundTalk.clip = Resources.Load(soundTalks[numDialog - 2] as String) as AudioClip;
                                else if (numDialog < soundTalks.Count)
                                    soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip;
                                talking = true;
                            }
                            break;
                        case "Meadow_1b": case "Meadow_1bb": case "Meadow_1bbb":
                        case "Meadow_1bbbb": case "Meadow_1bbbbb":
                        case "Stinger_0": case "Stinger_0b":                          
                        case "Bird_0": case "Bird_0b": case "Ending_0":
                            if (numDialog < soundTalks.Count)
                            {
                                soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true;
                            }
                            break;
                        case "Meadow_2": case "Meadow_3":
                            if (numDialog < soundTalks.Count)
                            {
                                soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true;
                            }
                            break;
                        case "Meadow_3b": case "Meadow_3bb": case "Meadow_3bbb":
                            if (numDialog < soundTalks.Count)
                            {
                                soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true;
                            }
                            break;
                        case "Meadow_3bbbb":
                            // Meadow_3bbbb line 1 is silent, and the lines after it shift back by
                            // one clip, up to the last clip.
                            if (numDialog != 1 && numDialog - 1 < soundTalks.Count)
                            {
                                soundTalk.clip = Resources.Load(soundTalks[numDialog - 1] as String) as AudioClip; talking = true;
                            }
                            break;
                        case "Meadow_4": case "Pond_1": case "Pond_1b":
                        case "Pond_2": case "Pond_2b":
                        case "Pond_3": case "Pond_3b": case "Forest_2": case "Forest_3bb":
                            if (numDialog < soundTalks.Count)
                            {
                                soundTalk.clip = Resources.Load(soundTalks[numDialog] as String) as AudioClip; talking = true;
                            }
                            break;
                        case "Forest_3b":
                            if (numDialog < soundTalks.Count + 1)
                            {
                                soundTalk.clip = Resources.Load(soundTalks[numDialog - 1] as String) as AudioClip; talking = true;
                            }
                            break;

                    }
					if (talking)
						soundTalk.Play();
                    // On the last line of the first run, "b" is appended to mLevel2, except in
                    // the Bird stage. A replay leaves it.
                    if (dialog.Length == numDialog + 1 && numTutos == 1 && GameGlobal.GetInstance().mStage != "Bird")
                        GameGlobal.GetInstance().mLevel2 = GameGlobal.GetInstance().mLevel2 + "b";

                    Debug.Log("After Stage: " + GameGlobal.GetInstance().CurrentLevel());

                    // No pause for later lines; the text starts typing at once.
                    StartCoroutine(addText(GameGlobal.GetInstance().mTranslate.translate(dialog[numDialog]), false, talking));	
				}
		
                Debug.Log("After Stage: " + GameGlobal.GetInstance().CurrentLevel());
							
			}
			

			// A tap counts only after 1.3 s on the current line. Input.anyKeyDown is true for any
			// key or mouse button pressed this frame.
			if(mTapTime > 1.3f)
			if(Input.anyKeyDown && numDialog < dialog.Length)
			{
				
				@delegate();
				mTapTime = 0;
				inDialog = false;
				// Clearing inDialog and raising the index makes the next frame show the next line.
				// After the last line, the index equals the length.
				numDialog++;
			}
			
			
			// Checked in the same frame as the final tap, so exitDialog starts without showing an
			// extra line.
			if(numDialog == dialog.Length)
			{
				StartCoroutine(exitDialog());
				yield break;
			}
				
			mTapTime += Time.deltaTime;
			yield return null;
		}		
	}
	
	/// <summary>
	/// Restores the far clip plane, clears the text, returns Maya and the camera, hides the
	/// tutorial GUI and resets the look target's yaw to 0 even when correctY was off. It starts
	/// this object's PaulFromA_to_B movement if that component is present and re-enables the
	/// renderers captured at start.
	/// </summary>
	public IEnumerator exitDialog() 
	{
		
		Camera.mainCamera.farClipPlane = 80;
		
		tutoText.text = "";
		
		StartCoroutine(maya.exitTutorial());
		StartCoroutine(mCamera.changeToMaya());
		
		gui.unShowTutorial();
		
		Vector3 lookAngles = mayaLookAt.localEulerAngles;
		lookAngles.y = 0;
		mayaLookAt.localEulerAngles = lookAngles;
		
		if(GetComponent<PaulFromA_to_B>())
			StartCoroutine(GetComponent<PaulFromA_to_B>().startMoving());
			
		for(int i = 0; i < guiTexts.Length; i ++)
		{
			if (guiTexts[i].transform.GetComponent<Renderer>())
				guiTexts[i].transform.GetComponent<Renderer>().enabled = true;
			if (guiTexts[i].transform.childCount > 0 && guiTexts[i].transform.GetChild(0).GetComponent<Renderer>())
				guiTexts[i].transform.GetChild(0).GetComponent<Renderer>().enabled = true;
		}
		
	
		
		// inTutorial stays set for three more seconds, so neither the trigger nor a replay can
		// start during this window.
		yield return new WaitForSeconds(3);
		
	
		
		inTutorial = false;

	}
	
	/// <summary>
	/// Types the text one character per 0.01 s wait, playing the click per character when no voice
	/// plays. Each new call clears the shared text mesh.
	/// </summary>
	public IEnumerator addText (String mNewText, bool wait, bool talking) 
	{
		tutoText.text = "";
		int num = 0;
		if(wait)
			yield return new WaitForSeconds(1);
		
		while(num < mNewText.Length)
		{
			
			if (!talking)
				textSound.Play();
			
			tutoText.text += mNewText[num];
			num ++;
			yield return new WaitForSeconds(0.01f);
			
			// Stops when another addText or exitDialog has cleared the text. For example, if line
			// A has typed 20 characters when line B starts and types its first character, A sees a
			// length of 1 below 20 and ends, leaving B to type alone.
			if(tutoText.text.Length < num)
				yield break;
		}
	}
}
