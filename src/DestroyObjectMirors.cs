using UnityEngine;

/// <summary>
/// The mirrors' light target: once the light reaches it (isReady), its object is destroyed.
/// </summary>
[System.Serializable]
public class DestroyObjectMirors : MonoBehaviour {

	public bool isReady;

	public virtual void Update () {
		if (isReady)
			Destroy(gameObject);
	}
}
