/*
 * Emits prefab copies from the top object's position on a timer, each moving right at 2 and up at
 * 1. Copies are queued in spawn order, so past maxShowerSize the oldest is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VolcanoSmokeController : MonoBehaviour {

	private float showerTime;
	public GameObject showerElementPrefab;
	public GameObject top;
	public float showerIntensivity = 10000;
	public int maxShowerSize = 100;
	private Queue<GameObject> showerElements = new Queue<GameObject>();


	void Start () {
		showerTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		showerTime += Time.deltaTime;
		// The timer resets after each spawn, so no more than one element appears per frame,
		// however high the intensity is set.
		if(showerTime > 1 / showerIntensivity)
		{
			// Quaternion.EulerAngles takes radians, so ±1 gives roughly ±57 degrees of tilt.
			GameObject newElement = Instantiate(showerElementPrefab, top.transform.position, Quaternion.EulerAngles(0,0,Random.Range(-1f,1f))) as GameObject;
			newElement.rigidbody2D.velocity = Vector2.right * 2 + Vector2.up;
			
			showerElements.Enqueue(newElement);
			if(showerElements.Count > maxShowerSize){
				GameObject elementToDelete = showerElements.Dequeue();
				Destroy(elementToDelete);
			}
			
			showerTime = 0;
		}
	}
}
