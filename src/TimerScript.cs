/*
 * Draws a fixed text field near the top-left corner in every GUI pass.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour {


	void OnGUI ()
	{
		GUI.TextField (new Rect (10, 10, 130, 50), "text test");
	}




	void Update () 
	{		

	}
}
