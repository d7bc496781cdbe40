using UnityEngine;

[System.Serializable]
 public class triggerAppearEnemies  : MonoBehaviour
{
	public GameObject[] mEnemis;

	private bool once;

	/// <summary>
	/// Hides every listed enemy at start so they show up only when triggered.
	/// </summary>
	public virtual void Start (){
		int i = 0;
		GameObject[] enemyList = mEnemis;
		while (i < enemyList.Length) {
			GameObject enemies = enemyList[i];
			enemies.active = false;
			i++;
		}
	}

	public virtual void OnTriggerEnter (Collider other){
		// Fires once, on the first layer-18 collider, then activates every listed enemy together.
		if (!once && other.gameObject.layer == 18)
		{
			once = true;
			int i = 0;
			GameObject[] enemyList = mEnemis;
			while (i < enemyList.Length) {
				GameObject enemies = enemyList[i];
				enemies.active = true;
				i++;
			}
		}
	}
}
