/*
 * Spawns total copies of prefab, one every 0.05 seconds, each at a random x within ±xCap and at z
 * = zBase + zStep * i, so they step forward evenly.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class obstacleSpawner : MonoBehaviour
{

public int total;

public int i;

public float xCap;

public float zStep;

public GameObject prefab;

public float zBase;


public virtual void Start (  )  {
    StartCoroutine ( "Spawn" ) ;
}

public virtual IEnumerator Spawn (  )  {
    while(i < total)
    {
        Instantiate ( prefab , new Vector3(UnityEngine.Random.Range(-xCap, xCap), 0, zBase + (zStep) * i) , Quaternion.identity ) ;
        yield return new WaitForSeconds (0.05f);
        i++;
    }
}

public virtual void Main (  ) { }
} // class obstacleSpawner
