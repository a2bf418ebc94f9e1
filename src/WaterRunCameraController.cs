/*
 * Every frame, sets the camera's z a fixed distance behind the player and its y at the player's
 * height plus yOffset, leaving x unchanged.
 */
using UnityEngine;

public class WaterRunCameraController : MonoBehaviour {

	public GameObject player;
	public float yOffset;
	public float distanceFromPlayer = 1f;
	
	/// <summary>
	/// Also runs in Start, so the camera is already placed on the first frame.
	/// </summary>
	void Start () {
		setCurrentPosition();
	}
	
	void Update () {
		setCurrentPosition();

	}
	
	void setCurrentPosition()
	{
		Vector3 currentPos = transform.position;
		currentPos.z = getCurrentZ();
		currentPos.y = getCurrentY();
		transform.position = currentPos;
	}
	
	float getCurrentZ()
	{
		return player.transform.position.z - distanceFromPlayer;
	}

	float getCurrentY()
	{
		return player.transform.position.y + yOffset;
	}

}
