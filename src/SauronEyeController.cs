/*
 * Makes an eye object wander between random points near its start position. Each FixedUpdate
 * advances a timer and lerps toward a target, and a step is kept only if it lands inside the
 * circle of radius max around the base. When the distance covered reaches the journey length, a
 * new target is drawn and the timer resets.
 */
using UnityEngine;

public class SauronEyeController : MonoBehaviour {

	public GameObject eye;
	public float max = 0.6f;
	public float speed = 0.06f;
	float waitTime = 3;

	float baseX;
	float baseY;
	float currentTime = 0;

	Vector2 newPos;
	float journeyLength;

	public GameObject player;
	
	void Start () {
		baseX = eye.transform.position.x;
		baseY = eye.transform.position.y;
		// Targets come from a square of side 2*max, so a target near a corner can lie outside the
		// circle that the move check enforces.
		newPos = new Vector3(Random.Range(baseX - max, baseX+max),Random.Range(baseY - max, baseY+max), 0);
		journeyLength = Vector3.Distance(eye.transform.position, newPos);
	}
	
	void FixedUpdate () {
		currentTime += Time.deltaTime;
		MoveEyeRandomly();
	}

	void MoveEyeRandomly(){
		float distCovered = currentTime * speed;
		// The fraction grows with time while Lerp starts from the current position, so the eye
		// closes in faster than speed alone; with speed 0.06 and length 0.6, the fraction reaches
		// 1 after 10 s.
		float fracJourney = distCovered / journeyLength;

		Vector2 posteriorPos = Vector2.Lerp(eye.transform.position, newPos, fracJourney);
		if(Mathf.Pow(posteriorPos.x-baseX, 2) + Mathf.Pow(posteriorPos.y-baseY, 2) <= Mathf.Pow(max, 2))
			eye.transform.position = Vector2.Lerp(eye.transform.position, newPos, fracJourney);

		// The 0.01 slack ends a journey slightly before the full length is covered.
		if(distCovered + 0.01 >= journeyLength )
		{

			newPos = new Vector3(Random.Range(baseX - max, baseX+max),Random.Range(baseY - max, baseY+max), 0);
			journeyLength = Vector3.Distance(eye.transform.position, newPos);
			currentTime = 0;
		}


	
	}

	void FollowPlayer()
	{
		SetDestination(player.transform.position);
		float distCovered = currentTime * speed;
		float fracJourney = distCovered / journeyLength;
		eye.transform.position = Vector2.Lerp(eye.transform.position, newPos, fracJourney);
	}

	void SetDestination(Vector2 pos)
	{
		newPos = pos;
	}
}
