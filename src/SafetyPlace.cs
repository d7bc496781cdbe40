/*
 * Returns successive points on a circle of radius 3 around this object by walking a cursor around
 * a ±2 square in 0.85 steps and projecting the center-to-cursor direction onto the circle.
 */
using UnityEngine;

[System.Serializable]
public class SafetyPlace: MonoBehaviour {
    private float minX;
    private float minZ;
    private float maxX;
    private float maxZ;
    private float currentX;
    private float currentZ;
    private float offset;
    private int state;

    public Vector3 nextPointDebug;
    
    // Use this for initialization
    public virtual void Start () {
        minX = transform.position.x - 2;
        maxX = transform.position.x + 2;

        minZ = transform.position.z - 2;
        maxZ = transform.position.z + 2;

        currentX=minX;
        currentZ=minZ;
        offset = 0;
        state = 1;
    }
    /// <summary>
    /// States 1–4 move the cursor +X, +Z, −X, −Z, and after each lap the start corner moves 0.32
    /// inward so later laps give different directions. Example at the origin: the first call puts
    /// the cursor at (−1.15, −2), which is normalized and scaled to about (−1.50, −2.60).
    /// </summary>
    public virtual Vector3 nextPoint() {
        Vector3 nextPoint = new Vector3(0,0,0);
        if(state == 1){
            currentX += 0.85f;
            if(currentX >= maxX){
                state = 2;
            }
        }else if(state == 2){
            currentZ += 0.85f;
            if(currentZ >= maxZ){
                state = 3;
            }
        }else if(state == 3){
            currentX -= 0.85f;
            if(currentX <= minX){
                state = 4;
            }
        }else if(state == 4){
            currentZ -= 0.85f;
            if(currentZ <= minZ){
                state = 1;
                offset += 0.32f;
                currentX = minX+offset;
                currentZ = minZ+offset;
            }
        }
        // Overshoot is clamped to the square, so −2 + 5×0.85 = 2.25 becomes 2.
        currentX = Mathf.Clamp(currentX,minX,maxX);
        currentZ = Mathf.Clamp(currentZ,minZ,maxZ);
        nextPoint = new Vector3(currentX, transform.position.y, currentZ);
        Vector2 directional = (new Vector2(nextPoint.x,nextPoint.z)-new Vector2(transform.position.x, transform.position.z)).normalized*3;
        directional += new Vector2(transform.position.x, transform.position.z);
        nextPoint = new Vector3(directional.x,transform.position.y, directional.y);
        nextPointDebug = nextPoint;
        return nextPoint;
    }
}
