using UnityEngine;

/// <summary>
/// Drives a meteor right at 5 units per second every frame, replacing any velocity physics gave it.
/// </summary>
public class MeteorController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		rigidbody2D.velocity = Vector2.right * 5;
		transform.Rotate(Vector3.forward, 0.05f);
	}
}
