/*
 * Plays the AudioSource on the same GameObject once, as the component starts.
 */
using UnityEngine;

[System.Serializable]
 public class ChangeBufferAndPlayAmbient  : MonoBehaviour
{
	public virtual void Start (){
		((AudioSource)this.GetComponent(typeof(AudioSource))).Play();
	}

	public virtual void Update (){
	}
}
