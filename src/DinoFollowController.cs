/*
 * Walks a dinosaur along x toward the player once it has collided with anything sharing the
 * player's tag, and drives the "Running" flag of the skeleton's Animator. Collision callbacks set
 * the follow, grounded and obstacle flags. FixedUpdate walks only while this object's own
 * PlayerLifeController is not extinct, and the dino only steps while it is farther than
 * maxDistance.
 */
using UnityEngine;

public class DinoFollowController : MonoBehaviour {


	private const string floorTag = "Floor";
	private const string obstacleTag = "WaterRunObstacle";
	public bool follow = false;
	public int speed = 10;
	private bool _grounded = true;
	public float maxSpeed = 10f;
	public float jumpForce = 1000f;
	public float gravityMultiplyer = 1f;
	public float runningSpeed = 1f;

	public Skeleton skeleton;

	private Animator animator;

	private float _horizontalInput  = 0f;
	private bool _ranIntoObstacle = false;
	public GameObject player;

	public float maxDistance = 20;
	
	void Start () {
		animator = skeleton.GetComponent<Animator>();
	}
	

	void FixedUpdate () {
		if (!gameObject.GetComponent<PlayerLifeController> ().isExtinct) {
			manageWalking();
		}
			

	}


	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.tag == floorTag) {
			_grounded = true;
		}
		if (col.gameObject.tag == obstacleTag) {
			_ranIntoObstacle  =true;
		}
		// Only tags are compared, so any object tagged like the player starts following, and
		// nothing in this class sets follow back to false.
		if(col.gameObject.tag == player.gameObject.tag)
		{
			follow = true;
		}
	}
	
	void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == floorTag) {
			_grounded = false;
		} else if (col.gameObject.tag == obstacleTag) {
			_ranIntoObstacle  =false;
		}
	}


	bool ShouldFlip(float direction)
	{
		return false;
	}
	
	void manageWalking() 
	{
		if (!follow)
			return;
		float distance = Mathf.Abs (player.transform.position.x - transform.position.x);
		if (distance > maxDistance) {
			
			// Sign yields -1 or 1 (1 for zero), so each step has a fixed length whatever the
			// distance: speed 10 over a 0.02 s physics step moves 0.2 units.
			float dir = Mathf.Sign(player.transform.position.x - transform.position.x);
			transform.position += transform.right * speed * Time.deltaTime * dir;
			
			
			// Since dir is always -1 or 1, this test fails and Running is set to true whenever the
			// dino moves.
			if (dir > -0.01 && dir < 0.01) {
				animator.SetBool ("Running", false);
			} else {
				if (ShouldFlip (dir)) {
				}
				animator.SetBool ("Running", true);
			}
			
			
		}
		else{
			animator.SetBool("Running", false);
		}
		

	}


	/// <summary>
	/// The environment controller calls this right after spawning a dino, so that the distance
	/// checks have a target.
	/// </summary>
	internal void SetPlayer (GameObject player)
	{
		this.player = player;
	}



}
