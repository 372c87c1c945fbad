using UnityEngine;

public class UnitScript : MonoBehaviour {
	public Animator unitAnimator;
	public bool imTara;
	public static bool publicImTara;
	// Use this for initialization
	void Start () {
		publicImTara = imTara;
		unitAnimator = GetComponent<Animator>();
		// Renames the object to "Unit" so it can be found by that name.
		gameObject.name = "Unit";
	}
	/// <summary>
	/// Has no callers here; it may be an animation event target.
	/// </summary>
	private void StopShooting(){
		unitAnimator.SetBool ("isShooting", false);
	}
	// Update is called once per frame
	void Update () {
	}
}
