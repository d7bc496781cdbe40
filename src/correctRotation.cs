using UnityEngine;

[System.Serializable]
 public class correctRotation  : MonoBehaviour
{
	public virtual void Start (){
		// Sets the local yaw to 180 degrees and keeps the x and z Euler angles.
		int w = 180;
		Quaternion r = transform.localRotation;
		Vector3 e = r.eulerAngles;
		e.y = w;
		r.eulerAngles = e;
		transform.localRotation = r;
	}
}
