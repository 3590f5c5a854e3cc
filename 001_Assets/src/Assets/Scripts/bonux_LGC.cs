/*
 * Steps x = (a*x+c)%m on each call, and after SetSeed the next call first resets x to its seed
 * argument; for example, seed 2, a 3, c 1, m 5 gives 2.
 */
using UnityEngine;

public class bonux_LGC : MonoBehaviour {
	
	public int x;
	
	public int zaczynom;
	
	public virtual int LGC_rand ( int seed ,   int a ,   int c ,   int m ) {
		if(zaczynom == 1) x = seed;
		
		zaczynom = 0;
		
		x = (a*x+c)%m;
		
		return x;
	}
	
	public virtual void SetSeed ( int seed ) {
		
		zaczynom = 1;
		
		x = seed;
	}
	
	public virtual void Main() {
		
	}
}
