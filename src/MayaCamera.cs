using UnityEngine;
using System.Collections;

/// <summary>
/// On the main camera: it keeps looking at its target, which a tutorial turns to its own spot and
/// then back to the heroine.
/// </summary>
[System.Serializable]
public class MayaCamera : MonoBehaviour {

	public Transform target;

	public virtual IEnumerator changeTarget (Transform mTarget) {
		target = mTarget;
		yield break;
	}

	public virtual IEnumerator changeToMaya () {
		target = GameObject.FindGameObjectWithTag("Player").transform;
		yield break;
	}

	public virtual void Update () {
		if (!target)
			return;
		Vector3 way = target.position - transform.position;
		Quaternion look = transform.rotation;
		look.eulerAngles = new Vector3(
			(float)(-System.Math.Atan2(way.y, System.Math.Sqrt(way.x * way.x + way.z * way.z)) * 180 / System.Math.PI),
			(float)(System.Math.Atan2(way.x, way.z) * 180 / System.Math.PI),
			0);
		transform.rotation = look;
	}
}
