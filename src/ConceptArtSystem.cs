/*
 * Runs a concept art gallery in the UI image "Concept1". Next and Prev move a 1–11 index and
 * preload the sprite. AnimationStart disables both buttons and starts a fade that Update drives.
 * At zero alpha the sprite is swapped, and at full alpha the buttons are re-enabled. Entries above
 * playerGameLevel/3 show placeholder "ConceptArt0", and entry 11 is shown only if any level
 * difficulty is Hard.
 */
using UnityEngine;

public class ConceptArtSystem : MonoBehaviour 
{
	private Color colorA;
	private Color colorB;
	private Color actualColor;
	
	private float time;
	private bool activateAnimationZero = false;
	private bool activateAnimationOne = false;
	private Sprite newSprite;
	
	private int conceptArtNumber = 1;
	private int maxConceptArts;
	private bool specialConceptArt;
	
	
	public void NextConceptArt()
	{
		// Wraps forward: 11 becomes 0, and the increment below turns it into 1.
		if(conceptArtNumber == 11)
		{
			conceptArtNumber = 0;
		}
		AnimationStart();
		if(conceptArtNumber < 11)
		{
			conceptArtNumber++;
			// Example: maxConceptArts 3 shows art 1–3, and index 4 onward loads the placeholder.
			if(conceptArtNumber <= maxConceptArts)
			{
				newSprite = Resources.Load("ConceptArt" + conceptArtNumber, typeof(Sprite)) as Sprite;
			}
			else
			{
				newSprite = Resources.Load("ConceptArt0", typeof(Sprite)) as Sprite;
			}
			// Now
			if(specialConceptArt && conceptArtNumber == 11)
			{
				newSprite = Resources.Load("ConceptArt11", typeof(Sprite)) as Sprite;
			}
		}
	}
	
	public void PrevConceptArt()
	{
		// Set biginning
		if(conceptArtNumber == 1)
		{
			// Wraps backward: 1 becomes 12, and the decrement below turns it into 11.
			conceptArtNumber = 12;
		}
		if(conceptArtNumber <= 1)
		{
			newSprite = Resources.Load("ConceptArt1", typeof(Sprite)) as Sprite;
		}

		AnimationStart();
		if(conceptArtNumber > 1)
		{
			conceptArtNumber--;
			if(conceptArtNumber <= maxConceptArts)
			{
				newSprite = Resources.Load("ConceptArt" + conceptArtNumber, typeof(Sprite)) as Sprite;
			}
			else
			{
				newSprite = Resources.Load("ConceptArt0", typeof(Sprite)) as Sprite;
			}
		}
		// Now
		if(specialConceptArt && conceptArtNumber == 11)
		{
			newSprite = Resources.Load("ConceptArt11", typeof(Sprite)) as Sprite;
		}
	}
	
	void Start () 
	{
		UnlockConceptArts();
	}
	
	void UnlockConceptArts()
	{
		// Integer division: playerGameLevel 7 unlocks 2 arts, and a level below 3 unlocks none.
		maxConceptArts = PlayerData.playerGameLevel/3;
		// Stops at the first Hard entry, since a single one is enough.
		for (int i = 0; i < PlayerData.LevelToDifficulty.Count; i++)
		{
			if(PlayerData.LevelToDifficulty[i] == GameDifficulty.Hard)
			{
				specialConceptArt = true;
				break;
			}
		}
		if(maxConceptArts >= 1)
		{
			newSprite = Resources.Load("ConceptArt1", typeof(Sprite)) as Sprite;
			GameObject.Find("Concept1").GetComponent<UnityEngine.UI.Image>().sprite = newSprite;
		}
		else
		{
			newSprite = Resources.Load("ConceptArt0", typeof(Sprite)) as Sprite;
			GameObject.Find("Concept1").GetComponent<UnityEngine.UI.Image>().sprite = newSprite;
		}
	}
	
	private void AnimationStart()
	{
		// Disabling both buttons keeps a second click from restarting the fade midway.
		GameObject.Find("NextConceptArt").GetComponent<UnityEngine.UI.Button>().interactable = false;
		GameObject.Find("PrevConceptArt").GetComponent<UnityEngine.UI.Button>().interactable = false;
		// The current color is captured so the fade changes only alpha and keeps RGB.
		actualColor = GameObject.Find("Concept1").GetComponent<UnityEngine.UI.Image>().color;
		time = 0.0f;
		activateAnimationZero = true;
	}
	
	
	// ANIMATION
	void AnimationImageAlphaZero()
	{
		time += Time.deltaTime;
		colorA = new Color(actualColor.r,actualColor.g,actualColor.b,1f);
		colorB = new Color(actualColor.r, actualColor.g, actualColor.b, 0f);
		// Color.Lerp clamps time to [0,1], so alpha reaches 0 after about one second of
		// accumulated deltaTime.
		GameObject.Find("Concept1").GetComponent<UnityEngine.UI.Image>().color = Color.Lerp(colorA, colorB, time);
		if(GameObject.Find("Concept1").GetComponent<UnityEngine.UI.Image>().color.a <= 0)
		{
			activateAnimationZero = false;
			activateAnimationOne = true;
			time = 0.0f;
			// The sprite is swapped while the image is fully transparent, so the change is not
			// seen.
			GameObject.Find("Concept1").GetComponent<UnityEngine.UI.Image>().sprite = newSprite;
		}
	}
	
	void AnimationImageAlphaOne()
	{
		time += Time.deltaTime;
		colorA = new Color(actualColor.r,actualColor.g,actualColor.b,0f);
		colorB = new Color(actualColor.r, actualColor.g, actualColor.b, 1f);
		GameObject.Find("Concept1").GetComponent<UnityEngine.UI.Image>().color = Color.Lerp(colorA, colorB, time);
		if(GameObject.Find("Concept1").GetComponent<UnityEngine.UI.Image>().color.a >= 1)
		{
			activateAnimationOne = false;
			GameObject.Find("NextConceptArt").GetComponent<UnityEngine.UI.Button>().interactable = true;
			GameObject.Find("PrevConceptArt").GetComponent<UnityEngine.UI.Button>().interactable = true;
		}
	}
	
	void Update () 
	{
		if(activateAnimationZero)
		{
			AnimationImageAlphaZero();
		}
		if(activateAnimationOne)
		{
			AnimationImageAlphaOne();
		}
	}
	
	
}
