/*
 * Raises a door graphic in step with a handle animation and opens or closes a navigation layer for
 * agents. Update maps the animation's normalized time onto a 5-unit rise, and crossing 0.2
 * switches between waitAndActive and desActvieNav, with isNavActive keeping each to a single call
 * per crossing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OpenDoorWithHandle : MonoBehaviour {

	public Collider mCollider;
	public GameObject mNavObject;
	public int mNavLayer;
	public Transform mGrpahicObject;
	public Animation mAnimation;
	private float mStartPosition;
	private float mEndPosition;
	
	public bool isNavActive;
	
	private NavMeshAgent[] agents;
	
	public virtual void Start () {
		if(transform.Find("GraphicDoor/Cube"))
			transform.Find("GraphicDoor/Cube").active = false;
		mStartPosition = mGrpahicObject.position.y;
		mEndPosition = mGrpahicObject.position.y + 5;
		
		// Only agents that exist when Start runs are cached and updated later.
		agents = FindObjectsOfType(typeof(NavMeshAgent)) as NavMeshAgent[];
	}
	
	public virtual void Update () {
		// For example, a normalized time of 0.5 places the graphic 2.5 units above its start; the
		// clamp keeps it within the 5-unit range.
		mGrpahicObject.position = new Vector3(mGrpahicObject.position.x, mAnimation["Take 001"].normalizedTime *
       (mEndPosition - mStartPosition) + mStartPosition, mGrpahicObject.position.z);
		
		mGrpahicObject.position = new Vector3(mGrpahicObject.position.x, Mathf.Clamp(mGrpahicObject.position.y,mStartPosition,mEndPosition), mGrpahicObject.position.z);
		
		
		if(!isNavActive && mAnimation["Take 001"].normalizedTime > .2f)
			waitAndActive();
		
		if(isNavActive == true && mAnimation["Take 001"].normalizedTime <= .2f)
			desActvieNav();
	}//end update
	
	public virtual void waitAndActive(){
		isNavActive = true;
		
		mCollider.active = false;
		
		if(mNavObject){
			
			// Unlike desActvieNav, agents are only given the door layer when mNavObject is
			// assigned.
			for (var i = 0; i<agents.Length;i++ ){
				if(agents[i].active)
				    StartCoroutine(waitAndEnable2(agents[i]));
			}
		}
	}
	public virtual IEnumerator waitAndEnable2 (NavMeshAgent agent) {
		
		var doorName = "Door";
		
		// Builds a two-digit layer name, so 3 gives "Door03" and 12 gives "Door12".
		if(mNavLayer < 10)
			doorName += "0" + mNavLayer;
		else
			doorName += "" + mNavLayer;
		
		agent.Resume();
		agent.walkableMask |= 1 << NavMesh.GetNavMeshLayerFromName(doorName);
		
		yield return new WaitForSeconds (.01f);
		
		agent.Stop(true);
	}
	
	public virtual void desActvieNav(){
		isNavActive = false;
		mCollider.active = true;
		
		for (var i = 0; i<agents.Length;i++ ){
				if(agents[i].active)
					StartCoroutine(waitAndDisablee2(agents[i]));
			}
	}
	
	public virtual IEnumerator waitAndDisablee2 (NavMeshAgent agent) {
		
		var doorName = "Door";
		
		if(mNavLayer < 10)
			doorName += "0" + mNavLayer;
		else
			doorName += "" + mNavLayer;
		
		agent.Resume();
		
		var origin = agent.transform.position + Vector3.up;
		int layerMask = 512;
		RaycastHit hitInfo;
		
		// Casts down from 1 unit above the agent. If something on the masked layer is below, the
		// agent is disabled and moved 2 units sideways along the hit object's right axis, toward
		// the side of that object's local x it was on, before the door layer is removed.
		if(Physics.Raycast (origin, Vector3.up * -1, out hitInfo, 50, layerMask)){
				Debug.Log("Estorbando");
				
				agent.enabled = false;
				
				if(hitInfo.transform.InverseTransformPoint(hitInfo.point).x > 0)
					agent.transform.position += hitInfo.transform.right * 2;
				else
					agent.transform.position += hitInfo.transform.right * -2;
					
				agent.enabled = true;
		}
		
		yield return new WaitForSeconds (.01f);
		
		agent.walkableMask &= ~(1 << NavMesh.GetNavMeshLayerFromName(doorName));
		
		agent.Stop(true);
	}
}//end class
