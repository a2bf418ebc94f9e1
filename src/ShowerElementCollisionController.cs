/*
 * When a collision involves an object tagged "Player", calls Hit on that object's
 * PlayerLifeController, so each touch costs one life.
 */
using UnityEngine;

public class ShowerElementCollisionController : MonoBehaviour {

	private const string playerTag = "Player";

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D col) {
			if(col.gameObject.tag == playerTag){
				HitPlayer(col.gameObject);
			}
	}

	void HitPlayer(GameObject player)
	{
		player.GetComponent<PlayerLifeController>().Hit();
	}
}
