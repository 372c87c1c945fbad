using UnityEngine;
using UnityEngine.UI;

public class TestInformationLeve : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Replaced on the first Update by the labelled text.
		GameObject.Find ("EnemiesNumber").GetComponent<Text> ().text = " " + PlayerData.EnemysNumber;


	}
	
	// Update is called once per frame
	void Update () {
		// Looks the object up by name every frame.
		GameObject.Find ("EnemiesNumber").GetComponent<Text> ().text = "Enemies Number: " + PlayerData.EnemysNumber;

	}
}
