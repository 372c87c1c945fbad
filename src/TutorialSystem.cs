/*
 * Steps through five tutorial images shown in one Image named ConceptTutorial1, loading
 * ConceptTutorial sprites from Resources. Next and Prev change the index and start a fade. Update
 * fades the image to alpha 0, swaps in the new sprite, then fades back to alpha 1, keeping both
 * buttons non-interactable until the fade-in ends. Update also hides Prev on the first image and
 * Next on the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialSystem : MonoBehaviour {

	public GameObject NextButton;
	public GameObject PrevButton;
	private int conceptArtNumber = 1;
	private Color colorA;
	private Color colorB;
	private Color actualColor;
	private float time;
	private bool activateAnimationZero;
	private bool activateAnimationOne;
	private Sprite newSprite;
	private int maxConceptArts;
	private bool specialConceptArt = false;


	public void NextConceptArt()
	{
		// At the bounds the index and sprite stay the same, but a fade still plays and redraws the
		// current image.
		if (conceptArtNumber < 5 ) {
			PrevButton.SetActive(true);
			conceptArtNumber++;
			newSprite = Resources.Load("TutorialScene/ConceptTutorial" + conceptArtNumber, typeof(Sprite)) as Sprite;
		}
		AnimationStart ();
		}
	public void PrevConceptArt()
	{
		if (conceptArtNumber > 1) {
			NextButton.SetActive(true);
			conceptArtNumber--;
			newSprite = Resources.Load("TutorialScene/ConceptTutorial" + conceptArtNumber, typeof(Sprite)) as Sprite;
		}			
		AnimationStart ();
		}

	// Use this for initialization
	void Start () {
		PrevButton.SetActive (false);
		newSprite = Resources.Load ("TutorialScene/ConceptTutorial1", typeof(Sprite)) as Sprite;
		GameObject.Find ("ConceptTutorial1").GetComponent<Image> ().sprite = newSprite;
	
	}

	private void AnimationStart(){
		NextButton.GetComponent<Button> ().interactable = false;
		PrevButton.GetComponent<Button> ().interactable = false;
		// Only alpha changes during a fade; the image's current RGB is kept so its tint survives.
		actualColor = GameObject.Find ("ConceptTutorial1").GetComponent<Image> ().color;
		time = 0;
		activateAnimationZero = true;
	}

	/// <summary>
	/// Color.Lerp clamps its factor to the range 0 to 1, so the fade-out lasts one second of scaled
	/// time. Alpha reaches 0 once time reaches 1, and that swaps the sprite and starts the fade-in.
	/// </summary>
	private void AnimationImageAlphaZero(){
		time = time + Time.deltaTime;
		colorA = new Color (actualColor.r, actualColor.g, actualColor.b, 1f); //  starting value
		colorB = new Color (actualColor.r, actualColor.g, actualColor.b, 0f); //  ending value 	
		GameObject.Find ("ConceptTutorial1").GetComponent<Image> ().color = Color.Lerp (colorA,colorB,time); 
		if (GameObject.Find ("ConceptTutorial1").GetComponent<Image> ().color.a <= 0) {
			activateAnimationZero = false;
			activateAnimationOne = true;
			time = 0;
			GameObject.Find ("ConceptTutorial1").GetComponent<Image> ().sprite = newSprite;
		}

	}

	private void AnimationImageAlphaOne()
	{
		time = time + Time.deltaTime;
		colorA = new Color (actualColor.r, actualColor.g, actualColor.b, 0f); //  starting value
		colorB = new Color (actualColor.r, actualColor.g, actualColor.b, 1f); //  ending value 	
		GameObject.Find ("ConceptTutorial1").GetComponent<Image> ().color = Color.Lerp (colorA, colorB, time); 
		// The buttons become usable again only when alpha reaches 1, so the index can't change
		// while a fade is running.
		if (GameObject.Find ("ConceptTutorial1").GetComponent<Image> ().color.a >= 1) {
			activateAnimationOne = false;			
			NextButton.GetComponent<Button> ().interactable = true;
			PrevButton.GetComponent<Button> ().interactable = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (conceptArtNumber == 1) {
			PrevButton.SetActive (false);
		}

		if (conceptArtNumber == 5) {
			NextButton.SetActive (false);
		}
		if (activateAnimationZero) {
			AnimationImageAlphaZero ();
		}
		if (activateAnimationOne) {
			AnimationImageAlphaOne();
		}
	
	}
}
