/*
 * Each frame sends the NavMeshAgent toward destiny and plays Move or Idle depending on how close
 * it is.
 */
using System;
using UnityEngine;

[Serializable]
public class aaNavTest : MonoBehaviour
{
    public NavMeshAgent agent;
    public Animation anim;
    public Transform destiny;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        agent.Resume();
        agent.destination = destiny.position;
        // The thresholds compare squared distance: 1 is one unit, and 7 is about 2.65 units.
        float dist = (transform.position - agent.destination).sqrMagnitude;
        bool isPlaying = dist >= 1;
        if (isPlaying)
        {
            // At exactly 1, neither branch runs, so Move keeps its previous speed.
            if (dist > 7)
                anim["Move"].speed = 1f;
            else if (dist > 1)
                anim["Move"].speed = 0.9f;
            anim.CrossFade("Move", 0.1f);
        }
        else
            anim.CrossFade("Idle", 0.1f);
    }
}
