/*
 * Tracks whether a mechanism is active and how often it was activated, invoking a delegate and
 * playing its clip forward on activation and backward on deactivation.
 */
using UnityEngine;

[System.Serializable]
public class PlaceObject: MonoBehaviour {
    public int kindOfObject;
    public bool activate;
    public int numObjects;
    public Animation mAnimation;
    public delegate void CallDelegate();
    public CallDelegate @delegate;
    public PlaceObject() {
        kindOfObject=1;
        // An empty default lets activeMehcanism call the delegate without a null check.
        @delegate=delegate() {};
    }

    // Use this for initialization
    public virtual void Start () {
        numObjects=0;
        if(mAnimation)
            mAnimation["Take 001"].wrapMode = WrapMode.Once;
	}

    public virtual void activeMehcanism() {
        @delegate();
        activate = true;
        numObjects++;
        if(mAnimation){
            mAnimation["Take 001"].normalizedTime = 0;
            mAnimation["Take 001"].speed = 1;
            mAnimation.Play("Take 001");
        }
    }
    public virtual void desactiveMechanism() {
        // Skips rewinding a clip when the mechanism is not active; numObjects is never
        // decremented.
        if( !activate )
            return;
        activate = false;
        if(mAnimation){
            mAnimation["Take 001"].normalizedTime = 1;
            mAnimation["Take 001"].speed = -1;
            mAnimation.Play("Take 001");
        }
    }
}
