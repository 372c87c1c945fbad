/*
 * Runs a boss's attack cycle on top of its HealthScript. When HealthScript reports isNearTower and
 * no cycle is running, BossMainActions plays a timed sequence: wait, walk back at speed 90, smash
 * with a camera shake on level 24, fire the freeze beam, block with halved incoming damage, then
 * taunt while spawning two random monsters, and finally resume walking. The moveBackEnd flag
 * blocks new cycles until the current one finishes.
 */
using UnityEngine;
using System.Collections;

public class BossScript : MonoBehaviour {

	private HealthScript bossHealthScript;
	public GameObject[] enemies;
	
	private Vector3 originalObjectPosition;
	public float shakeAmt;
	public GameObject objectToShaken;
	
	// Use this for initialization
	void Start () 
	{
		bossHealthScript = gameObject.GetComponent<HealthScript>();
		bossHealthScript.imBoss = true;
		// The shaken object is the scene's "Quad". Its position is saved so StopShaking can
		// restore it exactly.
		objectToShaken = GameObject.Find("Quad");
		originalObjectPosition = objectToShaken.transform.position;
	}
	
	
	// Update is called once per frame
	private bool moveBackEnd = true;
	void Update ()
	{
		if(bossHealthScript.isNearTower && moveBackEnd)
		{
			StartCoroutine(BossMainActions());
		}
	}
	
	public void ActivateBlock()
	{
		bossHealthScript.animator.SetBool("isShooting", false);
		// The 0.5 block modifier stays in place until BlockOff resets it to 1, three seconds later
		// in BossMainActions.
		bossHealthScript.bossBlockModyficator = 0.5f;
		bossHealthScript.animator.SetBool("isBlocking", true);
	}
	
	public void ActivateSmash()
	{
		bossHealthScript.animator.SetBool("isSmashing", true);
		bossHealthScript.bossSmashEffect = true;
		StartCoroutine(SmashOff());
	}
	
	IEnumerator SmashOff()
	{
		yield return new WaitForSeconds(0.5f);
		// Shakes every 0.01 seconds. StopShaking cancels it after 0.3 seconds and puts the object
		// back.
		InvokeRepeating ("CameraShake", 0, 0.01f);
		Invoke("StopShaking", 0.3f);		
		yield return new WaitForSeconds(2f);
		bossHealthScript.bossSmashEffect = false;
		bossHealthScript.animator.SetBool("isSmashing", false);
	}
	
	public void ActivateFreezeBeam()
	{
		bossHealthScript.animator.SetBool("isShooting", true);
		MonsterSpecialSkill.bossFreezeBeam = true;
	}
	
	public IEnumerator ActivateTount()
	{
		bossHealthScript.speed = new Vector2(0f, 0f);
		bossHealthScript.animator.SetBool("isMoving", false);
		yield return new WaitForSeconds(1.2f);
		InstantiateRandomMonster();
		bossHealthScript.animator.SetBool("isTaunting", true);
		yield return new WaitForSeconds(1f);
		InstantiateRandomMonster();
		yield return new WaitForSeconds(1.5f);
		bossHealthScript.animator.SetBool("isTaunting", false);
		bossHealthScript.animator.SetBool("isMoving", true);
	}
	
	void InstantiateRandomMonster()
	{
		GameObject spawner = GameObject.Find("SmallSpawner");
		// Random.Range with int arguments excludes the maximum, so only enemies[0] and enemies[1]
		// can spawn.
		int id = Random.Range(0, 2);
		Instantiate(enemies[id], spawner.transform.position, spawner.transform.rotation);
		// Keeps PlayerData's enemy count in step with each spawned monster.
		PlayerData.EnemysNumber++;
	}
	
	


	
	public IEnumerator BossMainActions()
	{
		moveBackEnd = false;
		
		bossHealthScript.goingBack = true;
		bossHealthScript.speed = new Vector2(0f, 0f);
		yield return new WaitForSeconds(2f);
		// Cleared here so Update does not restart the cycle while it runs. moveBackEnd also guards
		// this.
		bossHealthScript.isNearTower = false;
		bossHealthScript.animator.SetBool("isNearTower", false);
		bossHealthScript.animator.SetBool("isMoving", false);
		bossHealthScript.speed = bossHealthScript.startSpeed;
		
		// Reverses the x direction to walk back. The second flip, 4.3 seconds later, turns the
		// boss toward the tower again.
		bossHealthScript.direction = new Vector2(bossHealthScript.direction.x *-1, 0); 
		
		bossHealthScript.animator.SetBool("isGoingBack", true);
		bossHealthScript.speed = new Vector2(90f, 0f);
		yield return new WaitForSeconds(4.3f);
		bossHealthScript.direction = new Vector2(bossHealthScript.direction.x *-1, 0); 
		bossHealthScript.speed = new Vector2(0f, 0f);
		// Smash
		if(PlayerData.ActualSelectedLevel == 24)
		{
			bossHealthScript.animator.SetBool("isSmashing", true);
			bossHealthScript.animator.SetBool("isGoingBack", false);
			ActivateSmash();
			yield return new WaitForSeconds(2f);
		}
		
		
		bossHealthScript.animator.SetBool("isShooting", true);
		bossHealthScript.animator.SetBool("isSmashing", false);
		bossHealthScript.animator.SetBool("isGoingBack", false);
		ActivateFreezeBeam();
		yield return new WaitForSeconds(1f);
		bossHealthScript.animator.SetBool("isShooting", false);
		// BLOCK
		bossHealthScript.animator.SetBool("isBlocking", true);
		ActivateBlock();
		yield return new WaitForSeconds(3f);
		BlockOff();
		
		// TAUNT
		bossHealthScript.animator.SetBool("isTaunting", true);
		bossHealthScript.animator.SetBool("isShooting", false);
		bossHealthScript.speed = new Vector2(0f, 0f);
		// ActivateTount runs in parallel. This coroutine restores speed after 1.6 seconds, while
		// the taunt's second spawn at 2.2 seconds and its final animator reset at 3.7 seconds
		// happen later.
		StartCoroutine(ActivateTount());
		yield return new WaitForSeconds(1.6f);
		bossHealthScript.speed = bossHealthScript.startSpeed;
		bossHealthScript.animator.SetBool("isMoving", true);
		bossHealthScript.animator.SetBool("isTaunting", false);
		
		bossHealthScript.goingBack = false;
		moveBackEnd = true;
	}
	
	void BlockOff()
	{
		bossHealthScript.bossBlockModyficator = 1f;
		bossHealthScript.animator.SetBool("isBlocking", false);
		bossHealthScript.animator.SetBool("isMoving", true);
	}
	
	void CameraShake()
	{
		if (shakeAmt>0) 
		{
			// Offset is uniform in [-shakeAmt, shakeAmt]. For example, shakeAmt 0.2 with
			// Random.value 0.75 gives 0.1. Offsets add up on the current position until
			// StopShaking resets it.
			float quakeAmt = Random.value*shakeAmt*2 - shakeAmt;
			Vector3 shakenPosition = objectToShaken.transform.position;
			shakenPosition.y+= quakeAmt; // can also add to x and/or z
			objectToShaken.transform.position = shakenPosition;
		}
	}
	
	void StopShaking()
	{
		CancelInvoke("CameraShake");
		objectToShaken.transform.position = originalObjectPosition;
	}
}
