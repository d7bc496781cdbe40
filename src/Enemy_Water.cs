/*
 * Runs a repeating falling-water attack. Start records the water's resting height, hides the
 * visuals and, after a three-second delay, starts mUpdate, which launches attack once per period.
 * Each attack shows the water and starts graphicEffect to drop it, then after two seconds starts
 * checkForAnts and checkForMaya, which poll the sphere around originRay while isAttacking is set.
 * A hit sets avoidNextTime, which skips later attacks until waitToAvoid or waitToAvoidAnts clears
 * it. The waiting flag is shared, so only one of the two waiters runs at a time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemy_Water : MonoBehaviour {

	public GameObject water;
	public GameObject waterShadow;
	public GameObject sphereCallRender;
	
	private float startPosition;
	private bool isAttacking;
	
	public Transform originRay;
	
	public float duration = 2;
	public float realWaitTime = 2;
	private float waitTime = 3;
	
	public Animation mAnimation;
	public bool avoidNextTime;
	private bool waiting;
	
	private float aceleration = 1;
	
	public AudioSource fallSound;
	public AudioSource hitSound;
	public ParticleSystem salpicadura;
	
	public virtual IEnumerator Start () {
		startPosition = water.transform.position.y;
		
		fallSound = (AudioSource)transform.Find("Water/fallSound").GetComponent(typeof(AudioSource));
		hitSound = (AudioSource)transform.Find("Water/hitSound").GetComponent(typeof(AudioSource));
		
		water.active = false;
		waterShadow.active = false;
		sphereCallRender.active = false;
		yield return new WaitForSeconds (waitTime);
		StartCoroutine(mUpdate());
	}
	
	/// <summary>
	/// Period is duration + waitTime; with the defaults that is 2 + (2 + 2.1) = 6.1 seconds between
	/// attack starts.
	/// </summary>
	public virtual IEnumerator mUpdate () {
		waitTime = realWaitTime + 2.1f;
		while(true){
			if(!avoidNextTime) StartCoroutine(attack());
			yield return new WaitForSeconds (duration + waitTime);
		}
	}
	
	/// <summary>
	/// Even when avoidNextTime is set, this still waits and toggles isAttacking, but shows nothing
	/// and starts no hit checks.
	/// </summary>
	public virtual IEnumerator attack () {
		
		if(!avoidNextTime){
			waterShadow.active = true;
			water.active = true;
			
			aceleration = 1;
			StartCoroutine(graphicEffect());
		}
		
		// The water falls for these two seconds before hits count.
		yield return new WaitForSeconds (2);
		
		isAttacking = true;
		
		if(!avoidNextTime)StartCoroutine(checkForAnts());
		if(!avoidNextTime)StartCoroutine(checkForMaya());
		yield return new WaitForSeconds (duration);
		isAttacking = false;
		// Put the water back at its resting height so the next fall starts from the top.
		water.transform.position =
			new Vector3(
				water.transform.position.x,
				startPosition,
				water.transform.position.z
			);
		
		waterShadow.active = false;
		water.active = false;
		sphereCallRender.active = false;
		
	}//end attack
	
	/// <summary>
	/// Drops the water each frame at 1 * aceleration units per second while aceleration grows by 10
	/// per second. It stops once the water is within 0.5 units above its shadow or is hidden.
	/// </summary>
	public virtual IEnumerator graphicEffect () {
		
		bool once= false;
		
		while(water.active && water.transform.position.y - .5f > waterShadow.transform.position.y){
			
			water.transform.position =
				new Vector3(
					water.transform.position.x,
					water.transform.position.y - 1 * Time.deltaTime * aceleration,
					water.transform.position.z
				);
				
			aceleration += Time.deltaTime * 10;
			yield return null;	
			
			// once ensures the fall sound is triggered a single time per fall.
			if(!once)
				if(water.transform.localPosition.z > -3 && !fallSound.isPlaying){
					fallSound.Play();
					
					once = true;
				}
			
			//Partículas!!
			if(water.transform.localPosition.z > 6 && salpicadura.isStopped)
				salpicadura.Play();
		}
		
		// Landing: play the splash at double speed and the impact sound.
		salpicadura.playbackSpeed = 2;
		if(salpicadura.isStopped)
			salpicadura.Play();
		hitSound.Play();

    }
	
	
	/// <summary>
	/// Defaults give (2 + 4.1) * 2.1 + 1 = 13.81 seconds before attacks resume.
	/// </summary>
	public virtual IEnumerator waitToAvoid () {
		
		if(waiting)	yield break;
		
		waiting = true;
		yield return new WaitForSeconds ((duration + waitTime)*2.1f + 1);
		
		water.transform.position =
			new Vector3(
				water.transform.position.x,
				startPosition,
				water.transform.position.z
			);
		
		waterShadow.active = false;
		water.active = false;
		sphereCallRender.active = false;
		
		avoidNextTime = false; 
		waiting = false;
	}//end wait
	
	/// <summary>
	/// Waits 10 + (duration + waitTime + 1) seconds, 17.1 with the defaults, before attacks resume.
	/// </summary>
	public virtual IEnumerator waitToAvoidAnts () {
		
		if(waiting)	yield break;
		
		waiting = true;
		
		yield return new WaitForSeconds (10);
		
		yield return new WaitForSeconds (duration + waitTime + 1);
		
		water.transform.position =
			new Vector3(
				water.transform.position.x,
				startPosition,
				water.transform.position.z
			);
		
		waterShadow.active = false;
		water.active = false;
		sphereCallRender.active = false;
		
		avoidNextTime = false; 
		waiting = false;
		
	}//end wait
	
	public virtual IEnumerator checkForAnts () {
		
		sphereCallRender.active = true;
		
		// Polls every frame for as long as attack keeps isAttacking set.
		while(isAttacking){
			
			int layerMask = 14336;
			Collider[] hits = Physics.OverlapSphere(originRay.position, 1.2f, layerMask);
			
		    for(int i = 0 ; i < hits.Length ; i++)
		         if(((FollowerController)hits[i].transform.GetComponent(typeof(FollowerController))).goToHome == 0){
		        	((FollowerController)hits[i].transform.GetComponent(typeof(FollowerController))).Damage();
					avoidNextTime = true;
		        }
			
			// Called on every frame with a hit; the waiting guard in waitToAvoidAnts keeps it to
			// one running timer.
			if(avoidNextTime)
				StartCoroutine(waitToAvoidAnts());
			
			yield return null;
		}
		
		
	}//end checkforAnts
	
	public virtual IEnumerator checkForMaya () {
		
		while(isAttacking){
			
			int layerMask = 262144;
			Collider[] hits = Physics.OverlapSphere(originRay.position, 1.2f, layerMask);
			
		    // Stops after the first collider it finds: one damage, then the cooldown.
		    for(int i = 0 ; i < hits.Length ; i++){
				Debug.Log("Te he dado");
				((MayaController)hits[i].transform.GetComponent(typeof(MayaController))).Damage();
				avoidNextTime = true;
				StartCoroutine(waitToAvoid());
				yield break;
		    }
			
			yield return null;
		}
		
		
	}//end checkForMaya
	
}//end clas
