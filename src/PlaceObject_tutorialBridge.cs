/*
 * Checks every half second and hides the tutorial text once the linked placeable has been
 * activated at least once.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class PlaceObject_tutorialBridge: MonoBehaviour {
    public PlaceObject mPlaceable;
    public GameObject mTutorialText;
    bool loop;
    public PlaceObject_tutorialBridge() {
        loop=true;
    }
    // Use this for initialization
    public virtual void Start () {
        StartCoroutine(mUpdate());
    }
    public virtual IEnumerator mUpdate() {
        while (loop) {
            if(mPlaceable.numObjects>0) {
                // Clearing loop ends the coroutine after its final wait.
                loop=false;
                mTutorialText.active=false;
            }
            yield return new WaitForSeconds ( 0.5f );
        }
    }
}
