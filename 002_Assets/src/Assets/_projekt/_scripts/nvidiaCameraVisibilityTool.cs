/*
 * Marks the nearest tracked cube ahead of the camera with a screen-space quad. Cubes enter and
 * leave the list through AddCube and RemoveCube. FindNearest rescans the list every refreshRate
 * seconds and caches the position and distance. OnPostRender, which Unity calls only on a Camera's
 * GameObject, draws the quad from that cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class nvidiaCameraVisibilityTool : MonoBehaviour {
	public List<Transform> cubes;
	public Material mat;
	public bool isDebug;
	public float refreshRate;
	Transform myTransform;
	public Vector3 cachedPos;
	public float nearestDistance;
	bool isFound;

	
	void log(string m) {
		if(isDebug) Debug.Log("nVidia cubes visibility: " + m);
	}
	
	public float radius = 0.1f;
	public Vector3 center;

	public void AddCube(Transform t) {
		cubes.Add(t);
		log("cube added!");
	}
	
	public void RemoveCube(Transform t) {
		cubes.Remove(t);
		log("cube removed!");
	}

	void Start () {
		nearestDistance = Mathf.Infinity;
		myTransform = transform;
		StartCoroutine("FindNearest");
	}

	IEnumerator FindNearest () {
		while(true) {
			isFound = false;
			Vector3 nearestPos = Vector3.zero;
			// Only cubes closer than 200 with a larger z than the camera count; when none does,
			// isFound stays false and nothing is drawn.
			nearestDistance = 200;
			foreach(Transform t in cubes) {
				// Destroyed transforms compare equal to null and are skipped.
				if(t != null) {
					float dist = Vector3.Distance(t.position, myTransform.position);
					Debug.Log("distance: " + dist);
					if(dist < nearestDistance) {
						if(t.position.z > myTransform.position.z) {
							isFound = true;
							nearestPos = t.position;
							nearestDistance = dist;
							log("found new nearest: " + cachedPos);
						}
					}
				}
			}
			cachedPos = nearestPos;
			
			yield return new WaitForSeconds(refreshRate);
		}
	}
	
    void OnPostRender() {
    	// Size shrinks with distance: at 20 units the radius is 0.05, making the quad 0.1 of the
    	// screen wide and high.
    	radius = 1.0f / nearestDistance;
        Vector3 screenPoint = camera.WorldToScreenPoint(cachedPos);
        // Dividing by screen size maps the point into the 0..1 space that GL.LoadOrtho uses.
        screenPoint = new Vector3(screenPoint.x / Screen.width, screenPoint.y / Screen.height, 0);
        if (!mat) {
            Debug.LogError("Please Assign a material on the inspector");
            return;
        }
        
        center = screenPoint;
		#region render
		if(isFound) {
	        GL.PushMatrix();
	        mat.SetPass(0);
	        GL.LoadOrtho();
			GL.Begin(GL.QUADS);
	
	        GL.Vertex3(center.x - radius, center.y - radius, center.z - radius);
	        GL.Vertex3(center.x + radius, center.y - radius, center.z - radius);
	        GL.Vertex3(center.x + radius, center.y + radius, center.z + radius);
	        GL.Vertex3(center.x - radius, center.y + radius, center.z - radius);
	
            GL.End();
            GL.PopMatrix();
        }
        #endregion
    }
}
