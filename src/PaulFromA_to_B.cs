using UnityEngine;
using System.Collections;

/// <summary>
/// A character that walks from where it stands to its point B when the tutorial on this object
/// ends.
/// </summary>
[System.Serializable]
public class PaulFromA_to_B : MonoBehaviour {

	public NavMeshAgent paul;
	public Transform pointB;

	public virtual IEnumerator startMoving () {
		paul.Resume();
		paul.destination = pointB.position;
		yield break;
	}
}
