using UnityEngine;

/// <summary>
/// The carried mirror. Brought into an empty PlaceObjectMirror's trigger it becomes that place's
/// mirror and sets off its mechanism; taken out, its place's mechanism goes off. MirrorsManager
/// sets its mLightState.
/// </summary>
[System.Serializable]
public class FollowerObjectTransportNavMeshMirror : MonoBehaviour {

	public int mLightState;

	public virtual void OnTriggerEnter (Collider other) {
		PlaceObjectMirror place = (PlaceObjectMirror)other.GetComponent(typeof(PlaceObjectMirror));
		if (place && !place.mMirror) {
			place.mMirror = this;
			place.activeMehcanism();
		}
	}

	public virtual void OnTriggerExit (Collider other) {
		PlaceObjectMirror place = (PlaceObjectMirror)other.GetComponent(typeof(PlaceObjectMirror));
		if (place && place.mMirror == this)
			place.desactiveMechanism();
	}
}
