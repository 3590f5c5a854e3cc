/*
 * Spawns obstacles and bonus pickups ahead of the player's current position on timers, and speeds
 * up obstacle spawning over time. StartRezzing schedules three repeating invokes: Rez at rez_freq,
 * BonusRez every 3.5 s and IncrementDifficulty every 2.5 s. StopRezzing cancels them.
 * IncrementDifficulty reschedules Rez each time it shortens the interval, because InvokeRepeating
 * keeps the period it was started with.
 */
using UnityEngine;

public class multiplayerRez : MonoBehaviour 
{
	public LGC LGC;
	public bonux_LGC bonux_LGC;
	public GameObject multiPlayerObstacle;
	public mainSteering mainSteering;
	public float rez_freq;
	public int seed;
	public GameObject slowmo_gameobject;
	public GameObject immune_gameobject;
	public GameObject points_gameobject;
	public string platform;
	public Quaternion kwaternion;
	
	public virtual void Start()
	{
		rez_freq=0.2f;
	}
	
	/// <summary>
	/// Restores the starting 0.2 s interval but does not reschedule a Rez that is already running.
	/// </summary>
	public virtual void ResetFreq()
	{
		rez_freq=0.2f;
	}
	
	public virtual void StartRezzing()
	{
		Debug.Log("zaczynam rezowacz");
		InvokeRepeating("Rez",rez_freq,rez_freq);
		InvokeRepeating("BonusRez", 3.5f, 3.5f);
		InvokeRepeating("IncrementDifficulty",2.5f,2.5f);
	}
	
	public virtual void StopRezzing()
	{
		CancelInvoke("Rez");
		CancelInvoke("IncrementDifficulty");
		CancelInvoke("Rez");
		CancelInvoke("IncrementDifficulty");
		CancelInvoke("BonusRez");
		
		
	}
	
	/// <summary>
	/// Cuts 0.005 s while the interval is above 0.035 s. Starting from 0.2 that is roughly 33
	/// steps, about 82 seconds of play.
	/// </summary>
	public virtual void IncrementDifficulty()
	{
		if(rez_freq>0.035f)
		{
			Debug.Log("diff: "+rez_freq);
			rez_freq-=0.005f;
			CancelInvoke("Rez");
			InvokeRepeating("Rez", rez_freq, rez_freq);
		}
	}
	
	public virtual void Rez()
	{		
		// When crooked is 1, each obstacle gets a random tilt on every axis. The integer
		// Random.Range excludes its upper bound, so each angle runs from -15 to 14.
		if(mainSteering.crooked==1)
			kwaternion=Quaternion.Euler(Random.Range(-15,15),Random.Range(-15,15),Random.Range(-15,15));
		else
			kwaternion=Quaternion.identity;
				
		// The X offset is LGC_rand minus 400, placed 380 units ahead in Z.
		Instantiate(multiPlayerObstacle, mainSteering.obecna_pozycja+new Vector3(LGC.LGC_rand(seed,13,7,817)-400,0f,380f), kwaternion);   
	}
	
	public virtual void BonusRez()
	{
		// The three pickups sit at staggered Z distances of 470, 560 and 600, and each draws its
		// own X from bonux_LGC minus 249.
		Instantiate(slowmo_gameobject, mainSteering.obecna_pozycja+new Vector3(bonux_LGC.LGC_rand(seed,13,7,511)-249,2,470), Quaternion.identity);
		Instantiate(immune_gameobject, mainSteering.obecna_pozycja+new Vector3(bonux_LGC.LGC_rand(seed,13,7,511)-249,2,560), Quaternion.identity);
		Instantiate(points_gameobject, mainSteering.obecna_pozycja+new Vector3(bonux_LGC.LGC_rand(seed,13,7,511)-249,2,600), Quaternion.identity);
		
	}
}
