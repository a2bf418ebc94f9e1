/*
 * Shows a game-over overlay once the player is extinct, then reloads scene index 1 after three
 * seconds. Start hides the overlay by zeroing its Image alpha. Each FixedUpdate while the player
 * is extinct sets the alpha to 1 and starts a WaitAndRestart coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FirstLevelExtinctController : MonoBehaviour {

	public GameObject player;
	public Slider waterSlider;
	public WaterRunEnviromentController envController;
	public Canvas gameOver;

	private float lastPercentageComplete;

	void Start () {
		Color aux = gameOver.GetComponent<Image>().color;
		aux.a = 0;
		gameOver.GetComponent<Image>().color = aux;
		
	}
	

	void FixedUpdate () {
		if(player.GetComponent<PlayerLifeController>().isExtinct){
			Color aux = gameOver.GetComponent<Image>().color;
			aux.a = 1;
			gameOver.GetComponent<Image>().color = aux;
			StartCoroutine(WaitAndRestart(3.0f));
		}

	}



	IEnumerator WaitAndRestart(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(1);
	}
}
