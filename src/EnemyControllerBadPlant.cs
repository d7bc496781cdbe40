using UnityEngine;

/// <summary>
/// The bad plant's state: 0 asleep, 1 awake.
/// </summary>
[System.Serializable]
public class EnemyControllerBadPlant : MonoBehaviour {

	public int state;
}
