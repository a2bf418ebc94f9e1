/*
 * Drives a 3D runner forward along z at runningSpeed, steers it on x from input, lets it jump
 * while grounded, and adds extra gravity on each physics step. Collisions with floor and obstacle
 * tags set the grounded and blocked flags. blockInput suspends walking and jumping, while gravity
 * still applies. Reaching the tunnel length reported by WaterRunEnviromentController loads the
 * "Gluten" scene.
 */
using UnityEngine;

public class WaterRunPlayerController : MonoBehaviour {

	private const string floorTag = "Floor";
	private const string obstacleTag = "WaterRunObstacle";

	public float maxSpeed = 10f;
	public float jumpForce = 10f;
	public float gravityMultiplyer = 1f;
	public float runningSpeed = 1f;
	public GameObject enviroment;

	private float _horizontalInput  = 0f;
	private bool _grounded = false;
	private bool _ranIntoObstacle = false;
	private bool _inputBlocked = false;

	void Start () {
	
	}

	public void blockInput(bool value)
	{
		_inputBlocked = value;
	}

	public void stopPlayer(){
		rigidbody.velocity = new Vector3(0,0,0);
	}

	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == floorTag) {
			_grounded = true;
		}
		if (col.gameObject.tag == obstacleTag) {
			_ranIntoObstacle  =true;
		}
	}

	void OnCollisionExit(Collision col) {
		if (col.gameObject.tag == floorTag) {
			_grounded = false;
		} else if (col.gameObject.tag == obstacleTag) {
			_ranIntoObstacle  =false;
		}
	}
		
	
	// Update is called once per frame
	void Update () {
		manageWinning();
	}

	void manageWinning()
	{
		// Winning depends only on z position compared with the tunnel length, checked every frame.
		if (transform.position.z >= enviroment.GetComponent<WaterRunEnviromentController>().getTunnelLength()) {
			Application.LoadLevel("Gluten");
			Debug.Log("winning!");
		}
	}

	void FixedUpdate() {
		if( !_inputBlocked){
			manageWalking ();
			manageJumping ();
		}
		manageFalling ();
	}
		

	void manageWalking() 
	{
		_horizontalInput  = Input.GetAxis("Horizontal");
		// Velocity is set directly: x is input times maxSpeed, y is kept so gravity and jumps
		// carry over, and z is 0 while an obstacle is touched, otherwise runningSpeed.
		rigidbody.velocity = new Vector3(_horizontalInput * maxSpeed, rigidbody.velocity.y, _ranIntoObstacle ? 0 : runningSpeed);
	}
	
	void manageJumping() 
	{
		if (canJump ()) {
			jump ();
		}

	}
	
	bool canJump() 
	{
		// Passes on each physics step while the Jump axis exceeds 0.1 and a floor contact is
		// active.
		return _grounded && (Input.GetAxis("Jump") > 0.1);
	}
		
	void jump() 
	{
		rigidbody.AddForce(new Vector3(0, jumpForce, 0));
	}
	
	void manageFalling() 
	{
		// Adds an extra downward force of Physics.gravity.y scaled by gravityMultiplyer on every
		// physics step, even while input is blocked.
		rigidbody.AddForce(new Vector3(0, Physics.gravity.y * gravityMultiplyer, 0));
	}
}
