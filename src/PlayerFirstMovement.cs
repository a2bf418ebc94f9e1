/*
 * Moves a 2D player from horizontal input by shifting its transform, jumps while Jump is held and
 * a floor is touched, and adds extra gravity on every physics step. Once PlayerLifeController
 * reports extinct, FixedUpdate skips walking and jumping, but falling still runs. Floor collisions
 * track grounding, and the Animator's Running and Jumping flags follow the movement.
 */
using UnityEngine;

public class PlayerFirstMovement : MonoBehaviour {

	private const string floorTag = "Floor";
	private const string obstacleTag = "WaterRunObstacle";
	public float maxSpeed = 10f;
	public int speed = 10;
	public float jumpForce = 1000f;
	public float gravityMultiplyer = 1f;
	public float runningSpeed = 1f;
	

	
	private bool _grounded = true;
	public Skeleton skeleton;
	
	private Animator animator;
	
	private float _horizontalInput  = 0f;
	private bool _ranIntoObstacle = false;
	
	// Use this for initialization
	void Start () {
		animator = skeleton.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	bool ShouldFlip(float direction)
	{
		return false;
	}
	void FixedUpdate() {
		if(!gameObject.GetComponent<PlayerLifeController>().isExtinct){
			manageWalking ();
			manageJumping();
		}
		manageFalling ();

	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.tag == floorTag) {
			_grounded = true;
		}
		if (col.gameObject.tag == obstacleTag) {
			_ranIntoObstacle  =true;
		}
	}
	
	void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == floorTag) {
			_grounded = false;
		} else if (col.gameObject.tag == obstacleTag) {
			_ranIntoObstacle  =false;
		}
	}
	
	void manageWalking() 
	{
		float direction = Input.GetAxis("Horizontal");
		// The axis runs from -1 to 1, so full right input at speed 10 over a 0.02 s step moves the
		// transform 0.2 units, bypassing the body's velocity.
		transform.position += transform.right * direction * speed * Time.deltaTime;

		if (direction > -0.01 && direction < 0.01) {
			animator.SetBool("Running", false);
		} else {
			if (ShouldFlip (direction)) {
			}
			animator.SetBool("Running", true);
		}
	}

	void manageJumping() 
	{
		if (canJump ()) {
			jump ();
		}
	}

	bool canJump() 
	{
		return Input.GetButton("Jump") && _grounded;
	}

	void jump() 
	{
		// Replaces the whole velocity, zeroing x, so jumpForce acts here as an upward speed rather
		// than as a force.
		rigidbody2D.velocity = new Vector2(0,jumpForce);
		animator.SetBool("Jumping", true);
	}
	
	void manageFalling() 
	{
		// Extra gravity scaled by gravityMultiplyer is added on every step; Jumping is cleared as
		// soon as the body starts moving down.
		rigidbody2D.AddForce(new Vector2(0, Physics.gravity.y * gravityMultiplyer));
		if (rigidbody2D.velocity.y < 0) {
			animator.SetBool("Jumping", false);
		}
	}
}
