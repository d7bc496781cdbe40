/*
 * Hides all listed enemies at start, then shows them the first time a layer-18 collider enters
 * this trigger.
 */
using UnityEngine;

[System.Serializable]
 public class triggerAppearEnemies  : MonoBehaviour
{
	public GameObject[] mEnemis;

	private bool once;

	public virtual void Start (){
		// A null entry in mEnemis throws here.
		foreach (GameObject enemy in mEnemis)
			enemy.active = false;
	}

	public virtual void OnTriggerEnter (Collider other){
		if (!once && other.gameObject.layer == 18)
		{
			// Set first, so that later entries skip the activation loop.
			once = true;
			foreach (GameObject enemy in mEnemis)
				enemy.active = true;
		}
	}
}
