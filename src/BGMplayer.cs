/*
 * Picks and starts the background music clip on the "BGM" object from the loaded scene's name when
 * the scene starts. Each matching check assigns the clip and calls Play, so when several checks
 * match, the last one wins.
 */
using UnityEngine;

public class BGMplayer : MonoBehaviour {

    public GameObject BGM;
	// Use this for initialization
	void Start ()
	{
		BGM = GameObject.Find("BGM");
		if(Application.loadedLevelName.Contains("Level"))
		{
			// Contains matches any "Level" scene whose name includes 22, 24 or 25 anywhere. Those
			// scenes get no default track here and rely on the exact-name checks below.
			if(!Application.loadedLevelName.Contains("22") && !Application.loadedLevelName.Contains("24") && !Application.loadedLevelName.Contains("25"))
			{
				// Resources.Load returns null for a missing asset, and the cast keeps it null.
				BGM.GetComponent<AudioSource>().audio.clip = Resources.Load("Bgm/D&D_RisingKingdoms")as AudioClip;
				BGM.GetComponent<AudioSource>().audio.Play();
			}
		}
		
		// Exact name comparison, so only these two scenes get this track.
		if(Application.loadedLevelName == "Level22" || Application.loadedLevelName == "Level24")
		{
			BGM.GetComponent<AudioSource>().audio.clip = Resources.Load("Bgm/Aves_HorrorBattle")as AudioClip;
			BGM.GetComponent<AudioSource>().audio.Play();
		}
		
		if(Application.loadedLevelName == "Level25")
		{
			BGM.GetComponent<AudioSource>().audio.clip = Resources.Load("Bgm/Aves_IronFist")as AudioClip;
			BGM.GetComponent<AudioSource>().audio.Play();
		}
		
		// This check and the ones after it can still run after a "Level" match and replace its
		// clip.
		if(Application.loadedLevelName.Contains("CampaignMap") || Application.loadedLevelName.Contains("Shop"))
		{
			BGM.GetComponent<AudioSource>().audio.clip = Resources.Load("Bgm/Aves_Campaign")as AudioClip;
			BGM.GetComponent<AudioSource>().audio.Play();
		}
		if(Application.loadedLevelName.Contains("Endless"))
		{
			BGM.GetComponent<AudioSource>().audio.clip = Resources.Load("Bgm/D&D_Duality")as AudioClip;
			BGM.GetComponent<AudioSource>().audio.Play();
		}
		if(Application.loadedLevelName.Contains("MainMenu"))
		{
			BGM.GetComponent<AudioSource>().audio.clip = Resources.Load("Bgm/D&D_MainMenu")as AudioClip;
			BGM.GetComponent<AudioSource>().audio.Play();
		}
	}

	void Update () 
	{
		
	}
}
