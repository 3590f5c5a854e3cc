/*
 * Builds the floor from 40 rows of 5 plane copies spaced 2500 units apart, adding one copy per
 * physics step.
 */
using UnityEngine;
using System.Collections;
// skrypt responsywnego podlogi
[System.Serializable]
public class plane_creator : MonoBehaviour
{
	public GameObject plane;
	public int i,j,step = 2500;
	public 
	virtual void Start()
	{
		StartCoroutine(this.Zbuduj());
	}
	public 
	virtual IEnumerator Zbuduj()
	{
		while (i < 40)
		{
			j = 0;
			while (j < 5)
			{
				// Using j-2 centres each row on X = 0, giving columns at -5000, -2500, 0, 2500 and
				// 5000; row i sits at Z = i*2500.
				Instantiate(plane, new Vector3(step * (j-2), -1, i *step), Quaternion.identity);
				j=j +1;
				yield return new WaitForFixedUpdate();
			}
			i=i +1;
		}
	}
	public virtual void Main(){}
}
