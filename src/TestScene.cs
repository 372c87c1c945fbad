using UnityEngine;

public class TestScene : MonoBehaviour {
	void OnMouseDown()
	{
		// Loads the "TestGame" scene when this collider is clicked.
		Application.LoadLevel ("TestGame");
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
