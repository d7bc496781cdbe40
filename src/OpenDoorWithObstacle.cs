/*
 * Lowers a graphic object five units while a linked PlaceObject is active and raises it again when
 * it is not, through a 0–1 progress value advanced each frame. Past 0.6 on opening it disables the
 * collider and adds a door nav layer to each active NavMeshAgent's walkable mask. At 0.9 or below
 * on closing it restores the collider, moves blocking agents aside and removes the layer. Agents
 * are gathered only once, in Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OpenDoorWithObstacle: MonoBehaviour {
    public Collider mCollider;
    public GameObject mNavObject;
    public int mNavLayer;
    public Transform mGrpahicObject;
    private float mStartPosition;
    private float mEndPosition;

    public PlaceObject mPlaceableObject;
    public bool isNavActive;

    NavMeshAgent[] agents;
    private float mTime;
    private float mTimeSpeed;
    
    // Use this for initialization
    public virtual void Start () {
        agents = FindObjectsOfType(typeof(NavMeshAgent)) as NavMeshAgent[];
        mStartPosition = mGrpahicObject.position.y;
        // The open position is five units below the start, so progress 1 means fully lowered.
        mEndPosition = mGrpahicObject.position.y - 5;
        mTimeSpeed = 0;
        mTime = 0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
        // At speed 0.2 a full pass takes five seconds; progress is clamped and the speed is never
        // reset, so it rests at either end. Example: start y 10 and progress 0.5 give y 7.5.
        if (mTimeSpeed != 0 )
            mTime += Time.deltaTime * mTimeSpeed;
        mTime = Mathf.Clamp(mTime, 0, 1);
        float result = mTime * (mEndPosition - mStartPosition) + mStartPosition;

        Vector3 currentPosition = mGrpahicObject.position;
        currentPosition.y = result;
        mGrpahicObject.position = currentPosition;
        Vector3 clampedPosition = mGrpahicObject.position;
        clampedPosition.y = Mathf.Clamp(mGrpahicObject.position.y, mEndPosition, mStartPosition);
        mGrpahicObject.position = clampedPosition;
        //abrir con manija

        if ( !isNavActive && mPlaceableObject.activate )
            mTimeSpeed = 0.2f;
        //cerrar con manija
        if ( isNavActive && !mPlaceableObject.activate )
            mTimeSpeed = -0.2f;
        // The sound plays only in the first half of opening and only if it is not already playing;
        // the collider must carry an AudioSource.
        if ( !isNavActive && mTimeSpeed > 0 &&  mPlaceableObject.activate && mTime < 0.5f && !( ( AudioSource ) mCollider.GetComponent( typeof( AudioSource ) ) ).isPlaying )
            ( ( AudioSource ) mCollider.GetComponent( typeof( AudioSource ) ) ).Play();
        // This is reached three seconds into opening, and waitAndActive sets isNavActive, so it
        // runs once per opening. Closing from fully open reaches 0.9 after half a second.
        if ( !isNavActive && mTimeSpeed > 0 && mTime > 0.6f )
            waitAndActive();
        //se debe cerrar las manijas hasta que realmente se haya cerrado
        if ( isNavActive && mTimeSpeed < 0 && mTime <= 0.9f )
            desActvieNav();
	}
    public virtual void waitAndActive(){
        isNavActive = true;
        mCollider.active = false ; //desactivo el collider de tronco, para que el personaje pueda pasar por el lugar
        if ( mNavObject ) {
            foreach ( NavMeshAgent w1 in agents )
                if ( w1.active ) 
                    StartCoroutine(waitAndEnable2(w1));
        }
    }

    /// <summary>
    /// The name is Door plus two digits (mNavLayer 3 gives Door03, 12 gives Door12), and its bit is
    /// ORed into the agent's walkable mask.
    /// </summary>
    public virtual IEnumerator waitAndEnable2( NavMeshAgent agent ) {
        string doorName = "Door";

        if ( mNavLayer < 10 )
            doorName += "0" + mNavLayer;
        else
            doorName += string.Empty + mNavLayer;

        agent.Resume();
        agent.walkableMask = ( 1 << NavMesh.GetNavMeshLayerFromName(doorName) ) | agent.walkableMask; //habilitar para que pueda pasar
        yield return new WaitForSeconds( 0.01f);
        agent.Stop(true);
    }
    public virtual void desActvieNav() {
        isNavActive = false;
        mCollider.active = true;
        string doorName = "Door";
        if ( mNavLayer < 10 )
            doorName += "0" + mNavLayer;
        else
            doorName += string.Empty + mNavLayer;
        
        foreach ( NavMeshAgent w2 in agents )
            if ( w2.active ) 
                StartCoroutine(waitAndDisablee2(w2));
    }

    /// <summary>
    /// Pins the destination to the agent's spot, then casts down 50 units from one unit above it.
    /// On a hit the agent is disabled, moved two units along the hit object's right axis toward the
    /// side its local x fell on, and re-enabled.
    /// </summary>
    public virtual IEnumerator waitAndDisablee2( NavMeshAgent agent ) {
        string doorName = "Door";
        if(mNavLayer<10)
            doorName+="0"+mNavLayer;
        else
            doorName+=string.Empty+mNavLayer;

        agent.destination=agent.transform.position;
        agent.Resume();
        Vector3 origin = agent.transform.position + Vector3.up;
        int layerMask = 512;
        RaycastHit hitInfo=new RaycastHit();

        if( Physics.Raycast(origin, Vector3.up*-1, out hitInfo, 50, layerMask) ) {
            Debug.Log("Estorbando");
            agent.enabled=false;
            if(hitInfo.transform.InverseTransformPoint(hitInfo.point).x>0)
                agent.transform.position += hitInfo.transform.right*2;
            else
                agent.transform.position += hitInfo.transform.right*-2;

            agent.enabled=true;
        }
        yield return new WaitForSeconds( 0.01f );
        // For layer index 5, ~(1<<5) clears bit 32 and keeps all other bits.
        agent.walkableMask = ~(1 << NavMesh.GetNavMeshLayerFromName(doorName)) & agent.walkableMask;
        agent.Stop(true);
    }
}
