/*
 * Each LateUpdate, after movement has run, places the camera at the player's position plus offset.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject player;
	public Vector3 offset;
	// Use this for initialization
	void Start () {

	}

	void LateUpdate () {
		transform.position = player.transform.position +  offset;
	
	}
}
