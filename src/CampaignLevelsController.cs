/*
 * Holds a single normalCompleted flag. Start and Update do nothing.
 */
using UnityEngine;

public class CampaignLevelsController : MonoBehaviour 
{
	public bool normalCompleted = false;
	
	void Start () 
	{
	
	}


	void Update () 
	{
	}



}
