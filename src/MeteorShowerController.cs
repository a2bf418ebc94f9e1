/*
 * Spawns prefab copies at this object's position on a timer. Each copy is tilted randomly within
 * ±45 degrees and given twice this body's velocity. A queue keeps the copies in spawn order, so
 * once more than maxShowerSize exist, the oldest is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MeteorShowerController : MonoBehaviour {

	public GameObject showerElementPrefab;
	public float showerIntensivity = 10000;
	public int maxShowerSize = 100;
	private Queue<GameObject> showerElements = new Queue<GameObject>();

	private float showerTime;

	void Start () {
		showerTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		showerTime += Time.deltaTime;
		// The interval is 1/showerIntensivity seconds (0.0001 s at 10000), and the timer resets
		// after each spawn, so at most one element appears per frame.
		if(showerTime > 1 / showerIntensivity)
		{
			GameObject newElement = Instantiate(showerElementPrefab, transform.position, Quaternion.Euler(0,0,Random.Range(-45f,45f))) as GameObject;
			newElement.rigidbody2D.velocity = rigidbody2D.velocity * 2;

			showerElements.Enqueue(newElement);
			if(showerElements.Count > maxShowerSize){
				GameObject elementToDelete = showerElements.Dequeue();
				Destroy(elementToDelete);
			}
		
			showerTime = 0;
		}
	}
}
