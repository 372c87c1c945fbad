using UnityEngine;

public class StartCampaign : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the campaign map after a 2 second delay.
		Invoke ("LoadLevel", 2);

	}

	private void LoadLevel(){
		Application.LoadLevel ("CampaignMap");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
