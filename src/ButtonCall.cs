using UnityEngine;
using System.Collections;

/// <summary>
/// The in-game HUD on "00GUIInGameCamera". Its buttons hide while a tutorial runs and come back
/// after it; a click on tutoCollider, the tutorial's replay button where the level has one, seen
/// through this object's camera, sets tutoPressed.
/// </summary>
[System.Serializable]
public class ButtonCall : MonoBehaviour {

	public GameObject[] buttons = new GameObject[0];
	public Collider tutoCollider;
	public bool tutoPressed;

	public virtual IEnumerator showTutorial () {
		for (int i = 0; i < buttons.Length; i++)
			buttons[i].active = false;
		yield break;
	}

	public virtual void unShowTutorial () {
		for (int i = 0; i < buttons.Length; i++)
			buttons[i].active = true;
	}

	public virtual void Update () {
		RaycastHit hit;
		if (Input.GetMouseButtonUp(0) && tutoCollider && tutoCollider.Raycast(((Camera)GetComponent(typeof(Camera))).ScreenPointToRay(Input.mousePosition), out hit, 100f))
			tutoPressed = true;
	}
}
