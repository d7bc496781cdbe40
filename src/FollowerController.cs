using UnityEngine;

/// <summary>
/// A follower of the heroine: goToHome is 0 while it follows. A hit sends it home, so it is not
/// hit again.
/// </summary>
[System.Serializable]
public class FollowerController : MonoBehaviour {

	public int goToHome;

	public virtual void Damage () {
		goToHome = 1;
	}
}
