/*
 * Runs the time-out screen. On enable it plays the Plano1x1 transition backward while the game
 * ambient fades out, then plays sc10. At 10% it freezes the transition, flags the player as in
 * tutorial and disables two other cameras. It then polls input each frame until a button or Escape
 * starts camOut and loads a scene.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class timeOutWin : MonoBehaviour
{
	private Camera mCam;
	public Collider reload;
	public Collider menu;
	private bool shouldUpdate;
	private AudioSource clickSound;

	public timeOutWin()
	{
		shouldUpdate = true;
	}

	public virtual void OnEnable()
	{
		// This camera turns clicks into rays for the reload and menu colliders.
		mCam = (Camera)GetComponent(typeof(Camera));
		StartCoroutine_Auto(plane());
	}

	public virtual IEnumerator plane()
	{
		var mAnim = (Animation)transform.Find("Plano1x1").GetComponent(typeof(Animation));
		// Starting at normalizedTime 1 with speed -1 plays the clip from its end back toward its
		// start.
		mAnim["cameraTransitionIN"].normalizedTime = 1f;
		mAnim["cameraTransitionIN"].speed = -1;
		mAnim.Play("cameraTransitionIN");
		StartCoroutine_Auto(soundOut());
		// The wait ends when the clip passes 0.1, before it fully reverses.
		while (mAnim["cameraTransitionIN"].normalizedTime > 0.1f)
		{
			yield return null;
		}

		// Speed 0 holds the clip at 0.1. camOut later reverses it from this point.
		mAnim["cameraTransitionIN"].speed = 0;
		mAnim["cameraTransitionIN"].normalizedTime = 0.1f;
		((MayaController)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(MayaController))).inTutorial = true;
		((Camera)GameObject.Find("/00GUIInGameCamera").GetComponent(typeof(Camera))).enabled = false;
		((Camera)GameObject.Find("/00Camera_Patrol").GetComponent(typeof(Camera))).enabled = false;
		// clickSound is set before input polling starts, so camOut, which only _Update triggers
		// here, always has it.
		clickSound = (AudioSource)GameObject.Find("00GameCamera/Sounds/click").GetComponent(typeof(AudioSource));
		while (shouldUpdate)
		{
			_Update();

			yield return null;
		}
	}

	public virtual IEnumerator soundOut()
	{
		var mAmbiet = (AudioSource)GameObject.Find("00GameCamera/Sounds/Ambient").GetComponent(typeof(AudioSource));
		// Fades by 1 unit per second; sc10 plays only after the volume reaches 0.
		while (mAmbiet.volume > 0)
		{
			mAmbiet.volume = mAmbiet.volume - Time.deltaTime * 1;
			yield return null;
		}

		((AudioSource)GameObject.Find("00GameCamera/Sounds/sc10").GetComponent(typeof(AudioSource))).Play();
	}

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
			if (reload.Raycast(mouseRay, out hit, 100f))
			{
				// On Meadow level 1, reload sets mLevel2 to "b". Anywhere else it clears mLevel2.
				// The current scene index is then reloaded.
				if ((GameGlobal.GetInstance().mStage == "Meadow") && (GameGlobal.GetInstance().mLevel == 1))
				{
					GameGlobal.GetInstance().mLevel2 = "b";
				}
				else
				{
					GameGlobal.GetInstance().mLevel2 = string.Empty;
				}

				StartCoroutine_Auto(camOut());
				shouldUpdate = false;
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
	/// Sets speed -1 without resetting normalizedTime, so the clip continues backward from where it
	/// is. It turns on the first child of Plano1x1 if there is one, then lowers the listener volume
	/// by 1 per second with no exit of its own.
	/// </summary>
	public virtual IEnumerator camOut()
	{
		shouldUpdate = false;
		clickSound.Play();
		var camTransition = transform.Find("Plano1x1").gameObject;
		camTransition.active = true;
		((Animation)camTransition.GetComponent(typeof(Animation)))["cameraTransitionIN"].speed = -1;
		((Animation)camTransition.GetComponent(typeof(Animation))).Play("cameraTransitionIN");
		if (camTransition.transform.GetChildCount() > 0)
		{
			camTransition.transform.GetChild(0).gameObject.active = true;
		}

		while (true)
		{
			AudioListener.volume -= 1 * Time.deltaTime;
			yield return null;
		}
	}
}
