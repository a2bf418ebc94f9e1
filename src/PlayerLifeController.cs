/*
 * Counts hits down from life. On reaching zero it marks the player extinct, gives an upward
 * impulse and sets the Animator's Extinct flag. Once extinct, later hits are ignored.
 */
using UnityEngine;

public class PlayerLifeController : MonoBehaviour {

	public bool isExtinct = false;
	public Skeleton skeleton;
	
	private Animator animator;

	public int life = 3;
	// Use this for initialization
	void Start () {
		animator = skeleton.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Hit()
	{

		if(!isExtinct)
		{
			life--;
			if(life <= 0)
			{
				isExtinct = true;
				rigidbody2D.AddForce(Vector2.up, ForceMode2D.Impulse);
				animator.SetBool("Extinct", true);
			}
		}
	}
}
