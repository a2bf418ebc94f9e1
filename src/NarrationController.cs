using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Shows a random caption with its avatar for about two seconds whenever the elapsed whole second
/// is a multiple of six.
/// </summary>
public class NarrationController : MonoBehaviour {
	public List<string> texts;
	private int nextTextIndex = 0;
	public Text label;
	public Canvas narrationCanvas;
	public GameObject avatarHolder;
	public GameObject labelHolder;

	float currTime = 0;


	private bool visible = false;
	private float showTIme = 0;
	private float maxShowTime = 2;
	private int currentText = 0;

	// Use this for initialization
	void Start () {
		label = labelHolder.GetComponent<Text>();
		HideNarration();
	}
	
	// Update is called once per frame
	void Update () {
		currTime += Time.deltaTime;
		// Casting truncates, so this starts in the whole second (6.0 to 6.99, 12.0 to 12.99, ...).
		// ShowNarration then runs every frame until showTIme passes maxShowTime and it hides again.
		if(showTIme > 0 || currTime > 1 && (int)currTime % 6 == 0){
			ShowNarration(currentText);
		}
	

	}

	public void ShowNarration(int textIndex){
		// An index past the list is ignored, but the show timer still advances.
		if(textIndex < texts.Count){
			SetAlpha(1);
			label.text = texts[textIndex];
		}

		showTIme += Time.deltaTime;
		if(showTIme > maxShowTime){
			HideNarration();
			showTIme = 0;
			// The next caption is picked at random and may repeat; an empty list gives 0, which
			// the bounds check then skips.
			currentText = Random.Range(0, texts.Count);
		}
	}

	public void HideNarration()
	{
		SetAlpha(0);
	}


	void SetAlpha(float alpha)
	{
		Color aux = avatarHolder.GetComponent<Image>().color;
		aux.a = alpha;
		avatarHolder.GetComponent<Image>().color = aux;
		
		aux = labelHolder.GetComponent<Text>().color;
		aux.a = alpha;
		labelHolder.GetComponent<Text>().color = aux;

	}

	/// <summary>
	/// Steps through the captions in order and stops at the last one; it does not wrap.
	/// </summary>
	public void nextText()
	{
		if(nextTextIndex < texts.Count){
			label.text = texts[nextTextIndex];
			nextTextIndex++;

		} 

	}
}
