/*
 * Pulses the green channel of the renderer's shared material _RimColor between about 0.5 and 1,
 * while red, blue and alpha keep the values read at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class RimAnimation01 : MonoBehaviour
{
    private Material mMaterial;
    private float r;
    private float g;
    private float b;
    private float a;
    private float minG;
    private float maxG;
    private int dir;

    public RimAnimation01()
    {
        dir = 1;
    }

    public virtual void Start()
    {
        // Changing sharedMaterial changes every renderer that uses the same material.
        mMaterial = renderer.sharedMaterial;
        r = mMaterial.GetColor("_RimColor").r;
        g = 0.5f;
        b = mMaterial.GetColor("_RimColor").b;
        a = mMaterial.GetColor("_RimColor").a;
        minG = 0.5f;
        maxG = 1f;
    }

    public virtual void Update()
    {
        if (dir > 0)
        {
            g += 1 * Time.deltaTime;
            // The direction flips only after g passes a bound, so g overshoots by up to one
            // frame's step, e.g. 0.98 + 0.05 = 1.03.
            if (g > maxG)
                dir = -1;
        }
        else
        {
            g -= 1 * Time.deltaTime;
            if (g < minG)
                dir = 1;
        }
        mMaterial.SetColor("_RimColor", new Color(r, g, b, a));
    }
}
