using UnityEngine;

[System.Serializable]
public class SmallBugScript : MonoBehaviour {

	public int HP = 1;
	private Animator animator;
	private bool alive = true;

	void Start () {
		animator = GetComponent<Animator> ();
	}

	/// <summary>
	/// Every trigger contact costs one HP, whatever the collider is.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		HP = HP - 1;
	}
	
	void Update () {
		// HP <= 0, since two contacts in one frame take it below zero.
		if (HP <= 0 && alive) {
			PlayerData.EnemysKilled++;
			PlayerData.EnemysNumber--;
			animator.SetBool("isDead", true);
			isDead();
		}
	}

	void isAlive(){
		alive = true;
	}

	void isDead(){
		alive = false;
	}
}
