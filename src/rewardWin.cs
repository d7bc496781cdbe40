/*
 * Runs the end-of-level reward screen on this object's camera. OnEnable takes the cherry count
 * from the game progress and hides the reward props, stars and buttons. After a short delay,
 * mAnimations crossfades the ambient audio and plays one reward step for each cherry tier reached,
 * showing one more star each time. It then shows the buttons and polls input every frame through
 * _Update until shouldUpdate is cleared. A click or Escape starts camOut and loads a scene
 * asynchronously. The Next button first advances the level and stage values in GameGlobal.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class rewardWin : MonoBehaviour
{
	/// <summary>
	/// Camera on this same object, used to turn the mouse position into a ray for the button
	/// colliders.
	/// </summary>
	private Camera mCam;
	/// <summary>
	/// The three buttons stay hidden and unclickable until the reward sequence ends; each click is
	/// tested against its own collider only.
	/// </summary>
	public Collider next;
	public Collider reload;
	public Collider menu;
	public Renderer menu2;
	public GameObject chest01;
	public GameObject chest02;
	public GameObject fruit;
	public ParticleSystem particle01;
	public ParticleSystem particle02;
	public ParticleSystem particle03;
	public Animation cuencoAnim;
	public Animation star01;
	public Animation star02;
	public Animation star03;
	public Animation maya;
	public Animation paul;
	public AudioSource r1;
	public AudioSource r2;
	public AudioSource r3;
	public AudioSource ambient;
	/// <summary>
	/// Keeps the input polling loop in mAnimations running. Only the constructor sets it to true,
	/// so once it is cleared the loop stays off for this instance.
	/// </summary>
	private bool shouldUpdate;
	private AudioSource clickSound;
	/// <summary>
	/// Number of stars shown so far. It picks which star the next reward step reveals.
	/// </summary>
	private int currentStar;
	/// <summary>
	/// Snapshot of cherryTemp taken at enable time; the reward steps read only this copy.
	/// </summary>
	private int mCherryCount;

	public rewardWin()
	{
		shouldUpdate = true;
	}

	public virtual void OnEnable()
	{
		// Reset every time the object is enabled, so the reward sequence starts again from no
		// stars.
		mCherryCount = GameGlobal.GetInstance().mGameProgress.cherryTemp;
		currentStar = 0;
		mCam = (Camera)GetComponent(typeof(Camera));
		chest01.gameObject.active = false;
		chest02.gameObject.active = false;
		fruit.gameObject.active = false;
		particle01.Stop();
		particle02.Stop();
		particle03.Stop();
		cuencoAnim.Stop();
		star01.gameObject.active = false;
		star02.gameObject.active = false;
		star03.gameObject.active = false;
		star01.Stop();
		star02.Stop();
		star03.Stop();
		// Buttons are hidden here so they cannot be clicked before the reward steps have played.
		next.renderer.enabled = false;
		next.collider.enabled = false;
		reload.renderer.enabled = false;
		reload.collider.enabled = false;
		menu.renderer.enabled = false;
		menu.collider.enabled = false;
		menu2.renderer.enabled = false;
		clickSound = (AudioSource)GameObject.Find("00GameCamera/Sounds/click").GetComponent(typeof(AudioSource));
		// _Start waits 0.1 s before mAnimations begins.
		StartCoroutine_Auto(_Start());
	}

	public virtual IEnumerator _Start()
	{
		yield return new WaitForSeconds(0.1f);
		StartCoroutine_Auto(mAnimations());
	}

	/// <summary>
	/// Maps 1, 2 and 3 to a Maya clip. It fades the clip in over 0.1 s and waits until the clip is
	/// 90% through, then fades back to HI_Idle over 0.5 s.
	/// </summary>
	public virtual IEnumerator playMaya(int mayaAnim)
	{
		string animString = null;
		if (mayaAnim == 1)
		{
			animString = "OK";
		}
		if (mayaAnim == 2)
		{
			animString = "Reward01";
		}
		if (mayaAnim == 3)
		{
			animString = "Reward02";
		}
		// Speed is set to 1 so the clip plays forward from wherever it was left.
		maya[animString].speed = 1;
		maya.CrossFade(animString, 0.1f);
		while (maya[animString].normalizedTime < 0.9f)
		{
			yield return null;
		}
		maya.CrossFade("HI_Idle", 0.5f);
	}

	/// <summary>
	/// Same pattern as playMaya, using Paul's clips and Paul_Idle01.
	/// </summary>
	public virtual IEnumerator playPaul(int paulAnim)
	{
		string animString = null;
		if (paulAnim == 1)
		{
			animString = "Paul_Reward01";
		}

		if (paulAnim == 2)
		{
			animString = "Paul_Reward02";
		}

		if (paulAnim == 3)
		{
			animString = "Paul_Reward03";
		}

		paul[animString].speed = 1;
		paul.CrossFade(animString, 0.1f);
		while (paul[animString].normalizedTime < 0.9f)
		{
			yield return null;
		}

		paul.CrossFade("Paul_Idle01", 0.5f);
	}

	/// <summary>
	/// Cherry tiers are checked from highest to lowest and are not exclusive. With mCherryCount 2,
	/// the chest02 step is skipped, chest01 reveals star01 and fruit reveals star02. With 3 or
	/// more, all three steps run and all three stars appear. With 0, no step runs and the buttons
	/// show right away.
	/// </summary>
	public virtual IEnumerator mAnimations()
	{
		ambient.volume = 0f;
		ambient.Play();
		var mAudio = (AudioSource)GameObject.Find("00GameCamera/Sounds/Ambient").GetComponent(typeof(AudioSource));
		// Moves 1 volume unit per second from the game ambient to this screen's ambient. Starting
		// from full volume at 50 fps, this takes about 50 frames.
		while (mAudio.volume > 0)
		{
			mAudio.volume = mAudio.volume - 1 * Time.deltaTime;
			ambient.volume = ambient.volume + 1 * Time.deltaTime;
			yield return null;
		}

		if (mCherryCount >= 3)
		{
			chest02.gameObject.active = true;
			// This only polls. Something else has to move the chest down to y = -1 or below, or
			// the sequence stalls here.
			while (chest02.transform.localPosition.y > -1)
			{
				yield return null;
			}

			chest02.gameObject.active = false;
			// The step counter, not the tier, picks the star, so stars always fill in order from
			// star01.
			currentStar++;
			if (currentStar == 1)
			{
				star01.gameObject.active = true;
				star01.Play();
			}

			if (currentStar == 2)
			{
				star02.gameObject.active = true;
				star02.Play();
			}

			if (currentStar == 3)
			{
				star03.gameObject.active = true;
				star03.Play();
			}

			r1.Play();
			cuencoAnim.Rewind("Cuenco");
			cuencoAnim.Play();
			// Rewinding the particles to time 0 makes each step replay the burst from the start.
			particle01.time = 0;
			particle02.time = 0;
			particle03.time = 0;
			particle01.Play();
			particle02.Play();
			particle03.Play();
			StartCoroutine_Auto(playMaya(1));
			StartCoroutine_Auto(playPaul(1));
			// A 1.5 s pause separates the steps and gives the character clips time to play.
			yield return new WaitForSeconds(1.5f);
		}

		if (mCherryCount >= 2)
		{
			chest01.gameObject.active = true;
			while (chest01.transform.localPosition.y > -1)
			{
				yield return null;
			}

			chest01.gameObject.active = false;
			currentStar++;
			if (currentStar == 1)
			{
				star01.gameObject.active = true;
				star01.Play();
			}

			if (currentStar == 2)
			{
				star02.gameObject.active = true;
				star02.Play();
			}

			if (currentStar == 3)
			{
				star03.gameObject.active = true;
				star03.Play();
			}

			r2.Play();
			cuencoAnim.Rewind("Cuenco");
			cuencoAnim.Play();
			particle01.time = 0;
			particle02.time = 0;
			particle03.time = 0;
			particle01.Play();
			particle02.Play();
			particle03.Play();
			StartCoroutine_Auto(playMaya(2));
			StartCoroutine_Auto(playPaul(2));
			yield return new WaitForSeconds(1.5f);
		}

		if (mCherryCount >= 1)
		{
			fruit.gameObject.active = true;
			while (fruit.transform.localPosition.y > -1)
			{
				yield return null;
			}

			fruit.gameObject.active = false;
			currentStar++;
			if (currentStar == 1)
			{
				star01.gameObject.active = true;
				star01.Play();
			}

			if (currentStar == 2)
			{
				star02.gameObject.active = true;
				star02.Play();
			}

			if (currentStar == 3)
			{
				star03.gameObject.active = true;
				star03.Play();
			}

			r3.Play();
			cuencoAnim.Rewind("Cuenco");
			cuencoAnim.Play();
			particle01.time = 0;
			particle02.time = 0;
			particle03.time = 0;
			particle01.Play();
			particle02.Play();
			particle03.Play();
			StartCoroutine_Auto(playMaya(3));
			StartCoroutine_Auto(playPaul(3));
			yield return new WaitForSeconds(1.5f);
		}

		next.renderer.enabled = true;
		next.collider.enabled = true;
		reload.renderer.enabled = true;
		reload.collider.enabled = true;
		menu.renderer.enabled = true;
		menu.collider.enabled = true;
		menu2.renderer.enabled = true;
		// The coroutine acts as the per-frame update. It ends once _Update or camOut clears
		// shouldUpdate.
		while (shouldUpdate)
		{
			_Update();
			yield return null;
		}

	}

	/// <summary>
	/// Escape goes to the menu. On mouse release, a ray from the click point is tested against each
	/// button collider up to 100 units away. A hit clears shouldUpdate, starts camOut and begins an
	/// async scene load.
	/// </summary>
	public virtual void _Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine_Auto(camOut());
			shouldUpdate = false;
			Application.LoadLevelAsync("Main_GUI");
		}

		if (Input.GetMouseButtonUp(0))
		{
			Vector2 mousePoss = Input.mousePosition;
			RaycastHit hit = new RaycastHit();
			Ray mouseRay = mCam.ScreenPointToRay(mousePoss);
			if (next.Raycast(mouseRay, out hit, 100f))
			{
				StartCoroutine_Auto(camOut());
				shouldUpdate = false;
				Debug.Log("AppLevel: " + Application.loadedLevel);
				// GameGlobal is updated before the next build-index scene starts loading.
				SetLevelVaribleForSound();
				Application.LoadLevelAsync(Application.loadedLevel + 1);
			}

			if (reload.Raycast(mouseRay, out hit, 100f))
			{
				// Reload clears mLevel2 and loads the current scene index again.
				GameGlobal.GetInstance().mLevel2 = string.Empty;
				StartCoroutine_Auto(camOut());
				shouldUpdate = false;
				Debug.Log(Application.loadedLevel.ToString());
				Application.LoadLevelAsync(Application.loadedLevel);
			}

			if (menu.Raycast(mouseRay, out hit, 100f))
			{
				StartCoroutine_Auto(camOut());
				shouldUpdate = false;
				Application.LoadLevelAsync("Main_GUI");
			}
		}

	}

	/// <summary>
	/// Moves the GameGlobal level and stage forward. Level 0 on Stinger becomes Pond level 1.
	/// Levels 1 to 4 go up by one, so 3 becomes 4. Level 5 wraps to 1 and moves the stage on from
	/// Stinger to Pond, or from Pond to Forest. Other values are left unchanged.
	/// </summary>
	public virtual void SetLevelVaribleForSound()
	{
		Debug.Log("AppLevel Before: " + GameGlobal.GetInstance().mLevel);
		GameGlobal.GetInstance().mLevel2 = string.Empty;
		switch (GameGlobal.GetInstance().mLevel)
		{
			case 0:
				{
					if (GameGlobal.GetInstance().mStage == "Stinger")
					{
						GameGlobal.GetInstance().mStage = "Pond";
						GameGlobal.GetInstance().mLevel = 1;
					}
					break;
				}
			case 1:
			case 2:
			case 3:
				{
					GameGlobal.GetInstance().mLevel = GameGlobal.GetInstance().mLevel + 1;
					break;
				}
			case 4:
				{
					GameGlobal.GetInstance().mLevel = GameGlobal.GetInstance().mLevel + 1;
					break;
				}
			case 5:
				{
					GameGlobal.GetInstance().mLevel = 1;
					if (GameGlobal.GetInstance().mStage == "Stinger")
					{
						GameGlobal.GetInstance().mStage = "Pond";
					}
					else
					{
						if (GameGlobal.GetInstance().mStage == "Pond")
						{
							GameGlobal.GetInstance().mStage = "Forest";
						}
					}

					break;
				}
		}

		Debug.Log("AppLevel: After" + GameGlobal.GetInstance().mLevel);
	}

	/// <summary>
	/// Plays the transition clip backward from its end on Plano1x1 and loadingMaya. It then lowers
	/// the global listener volume by 1 per second each frame. The loop has no exit of its own and
	/// runs while the async load started next to it proceeds.
	/// </summary>
	public virtual IEnumerator camOut()
	{
		shouldUpdate = false;
		clickSound.Play();
		var camTransition = transform.Find("Plano1x1").gameObject;
		camTransition.active = true;
		((Animation)camTransition.GetComponent(typeof(Animation)))["cameraTransitionIN"].speed = -1;
		((Animation)camTransition.GetComponent(typeof(Animation)))["cameraTransitionIN"].normalizedTime = 1;
		((Animation)camTransition.GetComponent(typeof(Animation))).Play("cameraTransitionIN");
		camTransition = transform.Find("loadingMaya").gameObject;
		((Renderer)camTransition.GetComponent(typeof(Renderer))).enabled = true;
		((Animation)camTransition.GetComponent(typeof(Animation)))["cameraTransitionIN"].speed = -1;
		((Animation)camTransition.GetComponent(typeof(Animation)))["cameraTransitionIN"].normalizedTime = 1;
		((Animation)camTransition.GetComponent(typeof(Animation))).Play("cameraTransitionIN");
		// Activates loadingMaya and all of its children after the clip has been set up.
		camTransition.SetActiveRecursively(true);
		while (true)
		{
			AudioListener.volume -= 1 * Time.deltaTime;
			yield return null;
		}
	}
}
