/*
 * Sets the plant's state to 1 when a layer 18 collider enters while the state is 0, and back to 0
 * whenever one leaves.
 */
using UnityEngine;

[System.Serializable]
public class badPlant: MonoBehaviour {
    public EnemyControllerBadPlant mPlant;
    // Use this for initialization
    public virtual void Start () {
    }
    public virtual void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == 18 && mPlant.state == 0) {
            mPlant.state=1;
        }
    }
    public virtual void OnTriggerExit(Collider other) {
        if (other.gameObject.layer == 18) {
            mPlant.state=0;
        }
    }
}
