/*
 * Holds the spike skill's stats in static fields. Start deactivates the object unless skill 18 is
 * owned, then sets stats from that skill's level: level n gives n damage and 10n HP, and other
 * levels change nothing. Update destroys the object and sets spikesAreDestroyed once spikesHP is
 * zero or less.
 */
using UnityEngine;



public class SpikesSkill : MonoBehaviour {

	public static float spikesDMG;
	public static bool spikesAreDestroyed;
	private static float spikesHP;
	private PlayerSkills playerSkills;

	public static float SpikesHP {
		get{ return spikesHP;}
		set{ spikesHP = value;}
	}
	void Start () {
		playerSkills = new PlayerSkills();
		if (!playerSkills.DoIHaveThisSkill (18)) {
			gameObject.SetActive(false);
		}
		SetSpikesStats ();
	
	}

	private void SetSpikesStats(){
		switch (PlayerData.skillsLevel [18]) {
		case 1:
			spikesDMG = 1;
			spikesHP = 10;
			break;
		case 2:
			spikesDMG = 2;
			spikesHP = 20;
			break;
		case 3:
			spikesDMG = 3;
			spikesHP = 30;
			break;
		case 4:
			spikesDMG = 4;
			spikesHP = 40;
			break;
		case 5:
			spikesDMG = 5;
			spikesHP = 50;
			break;
		default:
			break;
		}
	}
	
	void Update () {
		if (spikesHP <= 0) {
			DestroySpikes();
		}
	}

	private void DestroySpikes(){
		spikesAreDestroyed = true;
		Destroy (gameObject);
	}


}
