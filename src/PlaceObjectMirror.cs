/*
 * Activation only sets the flag and the count, with no delegate or animation, and deactivation
 * also drops the mMirror link; Start just resets the count.
 */
using UnityEngine;
[System.Serializable]
public class PlaceObjectMirror: PlaceObject {
    [HideInInspector]
    public FollowerObjectTransportNavMeshMirror mMirror;
    [HideInInspector]
    public float lightDistance;
    public PlaceObjectMirror() {
        lightDistance=10;
    }
    public override void Start () {
        numObjects = 0;
    }
    public override void activeMehcanism() {
        activate = true;
        numObjects++;
    }
    public override void desactiveMechanism() {
        activate = false;
        mMirror = null;
    }
}
