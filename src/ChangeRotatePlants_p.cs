/*
 * The first time a collider on layer 18 enters this trigger, three Animation components get new
 * speeds for their _p clips.
 */
using UnityEngine;

[System.Serializable]
 public class ChangeRotatePlants_p  : MonoBehaviour
{
	public Animation rotate1;

	public Animation rotate2;

	public Animation rotate3;

	private bool once;

	public virtual void Start (){
	}

	public virtual void OnTriggerEnter (Collider other){
		// The once flag makes every later entry do nothing.
		if (!once && other.gameObject.layer == 18)
		{
			once = true;
			// A speed of -1 plays the named clip in reverse.
			rotate1["Rotar02_p"].speed = - 1;
			rotate2["Rotar01_p"].speed = 1;
			rotate3["Rotar01_p"].speed = - 1;
		}
	}
}
