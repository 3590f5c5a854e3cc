/*
 * Linear congruential generator that returns x = (a*x + c) % m on each call; after SetSeed, the
 * next call restarts from its seed argument. Example: seed 1, a 13, c 7, m 817 gives 20, then 267.
 */
using System;
using UnityEngine;

[Serializable]
public class EventLCG : MonoBehaviour
{
    public int x;
    public int zaczynom;

    public virtual int LGC_rand(int seed, int a, int c, int m)
    {
        // Only the first call after SetSeed uses the seed argument. Later calls ignore it and
        // continue from the stored x.
        if ((this.zaczynom == 1))
        {
            this.x = seed;
        }

        this.zaczynom = 0;
        this.x = (a * this.x + c) % m;
        return this.x;
    }

    public virtual void SetSeed(int seed)
    {
        this.zaczynom = 1;
        this.x = seed;
    }
}
