using UnityEngine;
/// <summary>
/// Has no behaviour of its own; it may serve as a marker component.
/// </summary>
[System.Serializable]
public class TransportObject: MonoBehaviour {
    // Use this for initialization
    public virtual void Start () {
    }
    
    // Update is called once per frame
    public virtual void Update () {
    }
}
