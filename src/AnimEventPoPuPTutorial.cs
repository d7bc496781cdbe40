/*
 * Holds a tutorial popup reference next to an animation event method, amimationEvent01.
 */
using UnityEngine;

[System.Serializable]
 public class AnimEventPoPuPTutorial  : MonoBehaviour
{
	public popUpTutorial mPopUp;

	public virtual void amimationEvent01 (){
	}
}
