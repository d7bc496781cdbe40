using UnityEngine;
using System.Collections;

/// <summary>
/// The heroine (tag "Player"). A tutorial locks her (inTutorial) and turns her the way its look
/// target faces until exitTutorial gives control back. Damage takes one of her lives.
/// </summary>
[System.Serializable]
public class MayaController : MonoBehaviour {

	public bool inTutorial;
	public int lives = 3;
	private Transform mLookAt;

	public virtual void enterTutorial (Transform lookAt) {
		inTutorial = true;
		mLookAt = lookAt;
	}

	/// <summary>
	/// Waits one frame, so the key that closed the dialog is not taken as her input.
	/// </summary>
	public virtual IEnumerator exitTutorial () {
		yield return null;
		mLookAt = null;
		inTutorial = false;
	}

	public virtual void Update () {
		if (inTutorial && mLookAt)
			transform.rotation = mLookAt.rotation;
	}

	public virtual void Damage () {
		lives--;
	}
}
