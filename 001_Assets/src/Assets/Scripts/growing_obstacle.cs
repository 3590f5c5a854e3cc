/*
 * At start, gives the obstacle a random square footprint of 10 to 29 units and a height of 50 to
 * 249. It then tweens the obstacle to y 10 over two seconds and destroys it after six.
 */
using System;
using UnityEngine;

[Serializable]
public class growing_obstacle : MonoBehaviour
{
 public int losowana;

 public GameObject vehicle;

 public growing_obstacle() {
 }

 public void Start()
 {
  this.losowana = UnityEngine.Random.Range(10, 30);
  base.transform.localScale = new Vector3((float)this.losowana, (float)UnityEngine.Random.Range(50, 250), (float)this.losowana);
  TweenPosition.Begin(base.gameObject, 2f, new Vector3(base.transform.position.x, 10, base.transform.position.z));
  UnityEngine.Object.Destroy(base.gameObject, 6);
 }
}
