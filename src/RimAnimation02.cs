/*
 * Pulses the red channel of the shared material _RimColor between about 0.5 and 1 at one unit per
 * second, writing the whole colour back each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class RimAnimation02 : MonoBehaviour
{
    private Material mMaterial;
    private float r;
    private float g;
    private float b;
    private float a;
    private float minR;
    private float maxR;
    private int dir;

    public RimAnimation02()
    {
        dir = 1;
    }

    public virtual void Start()
    {
        mMaterial = renderer.sharedMaterial;
        // Red starts from the material's own value and dir starts at 1, so a starting red of 0.2
        // climbs past 1 before it first turns back.
        r = mMaterial.GetColor("_RimColor").r;
        g = mMaterial.GetColor("_RimColor").g;
        b = mMaterial.GetColor("_RimColor").b;
        a = mMaterial.GetColor("_RimColor").a;
        minR = 0.5f;
        maxR = 1f;
    }

    public virtual void Update()
    {
        if (dir > 0)
        {
            r += 1 * Time.deltaTime;
            if (r > maxR)
                dir = -1;
        }
        else
        {
            r -= 1 * Time.deltaTime;
            if (r < minR)
                dir = 1;
        }
        // Green, blue and alpha are written back unchanged from their cached Start values.
        mMaterial.SetColor("_RimColor", new Color(r, g, b, a));
    }
}
