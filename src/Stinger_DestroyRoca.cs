/*
 * Replaces a static render child with an animated rock child, plays its clip at quarter speed,
 * then sinks it and destroys the whole object. Start must run first to find both children by name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stinger_DestroyRoca: MonoBehaviour {
    Transform zarzaAnim01;
    Transform zarzaAnim02;
    Animation anim01;
    
    public virtual void Start () {
        zarzaAnim01 = transform.FindChild("FB_Stinger_Rock_ANIM");
        zarzaAnim02 = transform.FindChild("mRender");
        anim01 = ( Animation )zarzaAnim01.GetComponent(typeof(Animation)) ;
        zarzaAnim01.gameObject.active = false;
    }
    public virtual IEnumerator waitForDisable() {
        zarzaAnim02.gameObject.active = false;
        zarzaAnim01.gameObject.active = true;
        anim01["Take 001"].speed = 0.25f;
        anim01.Play("Take 001");
        float amountY = 0;
        yield return new WaitForSeconds ( 0.5f );
        // amountY tracks the total drop so the loop ends after 2 units, about five seconds at 0.4
        // per second.
        while (amountY > -2){
            Vector3 currentPosition = zarzaAnim01.localPosition;
            currentPosition.y=zarzaAnim01.localPosition.y-Time.deltaTime*0.4f;
            zarzaAnim01.localPosition=currentPosition;
            amountY-=Time.deltaTime*0.4f;
            yield return null;
        }
        zarzaAnim01.gameObject.active = false;
        Destroy(this.gameObject);
    }
}
