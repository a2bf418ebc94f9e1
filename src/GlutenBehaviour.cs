/*
 * Keeps a body sliding horizontally at 20 units per second and reverses it when it touches a
 * "wall" tag. The collision callback only raises a flag. FixedUpdate zeroes the vertical speed on
 * every step and, when the flag is set, flips the x direction and clears the flag.
 */
using UnityEngine;

public class GlutenBehaviour : MonoBehaviour
{

		private float velocityX = 20;
		private bool colided;

		void Start ()
		{

				rigidbody2D.velocity = new Vector2 (velocityX, 0);

		}

		void OnCollisionEnter2D (Collision2D col)
		{
				Debug.Log ("ENTERED");
				if (col.gameObject.tag == "wall") {
						Debug.Log ("e");
						colided = true;
				}
		}

		void OnCollisionExit2D (Collision2D col)
		{

				Debug.Log ("LEAVED");
				if (col.gameObject.tag == "wall") {
						Debug.Log ("l");
				}	

		}

		void FixedUpdate ()
		{ 
				Vector2 vel = rigidbody2D.velocity;
				vel.y = 0;

				if (colided) {
						vel.x = velocityX * Mathf.Sign (vel.x) * -1;
						Debug.Log (vel.x);
						colided = false;
				}

				rigidbody2D.velocity = vel;

		}

		private void move ()
		{
		}
}
