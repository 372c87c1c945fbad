using UnityEngine;

/// <summary>
/// Holds no logic of its own; pos is a static field shared by all instances.
/// </summary>
public class EnemyScript : MonoBehaviour {
    public static Vector3 pos;
    public PlayerPrefs enemy;

	// Use this for initialization
	void Start () {


     

        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
