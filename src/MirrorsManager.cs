/*
 * Chains placeable mirrors so light passes from the first to the last. Start gives each placeable
 * the distance to the next one, or to mDestroy plus 5 for the last. mUpdate then recomputes every
 * mirror's light state twice a second and marks mDestroy ready once light reaches the final
 * mirror.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MirrorsManager : MonoBehaviour {
	
	public PlaceObjectMirror[] mPlaceable;
	public DestroyObjectMirors mDestroy;
	
	public virtual void Start () {
		
		for (var i = 0; i<mPlaceable.Length;i++ ){
			
			if( i + 1 < mPlaceable.Length){
				
				mPlaceable[i].lightDistance = (mPlaceable[i + 1].transform.position - mPlaceable[i].transform.position).magnitude;
			}else
				mPlaceable[i].lightDistance = (mDestroy.transform.position - mPlaceable[ mPlaceable.Length - 1].transform.position).magnitude + 5 ;
		}
	
		StartCoroutine(mUpdate());
	}
	
	public virtual IEnumerator mUpdate () {
		while(true){
			
			for (var i = 0; i<mPlaceable.Length;i++ ){
				// A mirror is lit if it is activated and is either first or follows an activated,
				// lit mirror. It gets 2 when the next placeable is also activated and 1 otherwise,
				// and 0 when unlit. With three placeables all activated, the states come out 2, 2,
				// 1 and mDestroy becomes ready.
				if(mPlaceable[i].mMirror)
					if(i-1 >= 0 && mPlaceable[i-1].activate == true && mPlaceable[i-1].mMirror.mLightState > 0 && mPlaceable[i].activate == true)
						if(i+1 < mPlaceable.Length && mPlaceable[i+1].activate == true)
							mPlaceable[i].mMirror.mLightState = 2;
						else
							mPlaceable[i].mMirror.mLightState = 1;
					else if(i == 0 && mPlaceable[i].activate == true)
						if(i+1 < mPlaceable.Length && mPlaceable[i+1].activate == true)
							mPlaceable[i].mMirror.mLightState = 2;
						else
							mPlaceable[i].mMirror.mLightState = 1;
					else
						mPlaceable[i].mMirror.mLightState = 0;
			}
			
			if(mPlaceable[ mPlaceable.Length - 1].mMirror && mPlaceable[ mPlaceable.Length - 1].mMirror.mLightState == 1)
				mDestroy.isReady = true;
			
			yield return new WaitForSeconds (0.5f);
		}
	}
}//end clas
