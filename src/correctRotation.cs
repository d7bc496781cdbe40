/*
 * At start, sets the local Y Euler angle to 180 and keeps X and Z.
 */
using UnityEngine;

[System.Serializable]
 public class correctRotation  : MonoBehaviour
{
	public virtual void Start (){
		Quaternion r = transform.localRotation;
		Vector3 e = r.eulerAngles;
		e.y = 180;
		r.eulerAngles = e;
		transform.localRotation = r;
	}
}
