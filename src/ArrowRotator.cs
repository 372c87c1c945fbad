/*
 * Drives a fired spear or arrow projectile. On spawn it copies the active skill, takes the shared
 * shot angle, clamps it between the static minAngle and maxAngle, and schedules its own
 * destruction after 5 seconds. Update then tips it one degree clockwise per interval. The
 * exploding-spear skill damages every "Monster" collider within a radius and then removes the
 * projectile after its particle effect plays.
 */
using UnityEngine;
using System.Collections;

public class ArrowRotator : MonoBehaviour 
{
	public static SkillType publicArrowType;
	public static bool shoot;
	public SkillType arrowType;
	public static int maxAngle;
	public static int minAngle;
	public float arrowRottationTime;
	public float arrowStartAngleModyficator;
	public ParticleSystem[] particleSystem;
	
	private float tempRottationTime;
	
	
	public void ExplodingSpearSkill()
	{
		// explodingSpearStats[0] serves as the blast radius, and [1] as the damage multiplier in
		// ExplosionDamage.
		ExplosionDamage(gameObject.transform.position, PlayerActiveSkills.explodingSpearStats[0]);
		StartCoroutine("DestroyExplodingSpear");
	}
	
	IEnumerator DestroyExplodingSpear()
	{
		// Stops, hides and disables the collider first, so the spear cannot hit again while the
		// explosion effect plays during the 1.2 second wait.
		gameObject.GetComponent<MovementScript>().speed = new Vector2(0,0);
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		gameObject.GetComponent<Collider2D>().enabled = false;
		particleSystem = gameObject.GetComponentsInChildren<ParticleSystem>();
		particleSystem[0].Play();
		yield return new WaitForSeconds(1.2f);
		Destroy(gameObject);
	}
	
	void Start()
	{
		// The skill is copied at spawn, so switching skills later does not change projectiles
		// already in flight.
		publicArrowType = PlayerActiveSkills.actualActiveSkill;
		arrowType = publicArrowType;
		// Rotate Arrow
		Vector3 clickPosition = Input.mousePosition;
		clickPosition.z = 10;
		Vector3 WorldPos = Camera.main.ScreenToWorldPoint(clickPosition);
		WorldPos -= transform.position;
		float angle = Mathf.Atan2(WorldPos.y, WorldPos.x) * Mathf.Rad2Deg;
		angle = WeaponScript.publicShotAngle;
		angle += arrowStartAngleModyficator;
		// Clamp example: minAngle 10, maxAngle 80, shot angle 70 plus modifier 20 gives 90, which
		// becomes 80.
		if(angle < minAngle)
		{
			angle = minAngle;
		}
		else if(angle > maxAngle)
		{
			angle = maxAngle;
		}
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		StartCoroutine (DestroyAfterTime (5));
	}
	
	IEnumerator DestroyAfterTime(int seconds)
	{
		yield return new WaitForSeconds(seconds);
		Destroy(gameObject);
	}
	
	void Update () 
	{
		// With arrowRottationTime at 0 or less, tempRottationTime stays at its default 0, so the
		// arrow rotates every frame.
		if(arrowRottationTime > 0)
		{
			tempRottationTime -= Time.deltaTime;
		}
		// rotation.z is the quaternion's z component, not an angle in degrees. Rotation continues
		// while it stays under 0.7.
		if(gameObject.transform.rotation.z < 0.7 && tempRottationTime <= 0)
		{
			gameObject.transform.Rotate(new Vector3(0,0,-1));
			tempRottationTime = arrowRottationTime;
		}
	}
	
	
	void ExplosionDamage(Vector3 center, float radius) 
	{
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll(center, radius);
		
		for (int i = 0; i < hitColliders.Length; i++) 
		{
			// Example: ShotScript damage 20 and multiplier 1.5 take 30 HP from each monster hit.
			// CheckImAlive runs right after each hit.
			if(hitColliders[i].tag == "Monster")
			{
				// HURT ENEMY
				hitColliders[i].GetComponent<HealthScript>().HP -= gameObject.GetComponent<ShotScript>().damage * PlayerActiveSkills.explodingSpearStats[1];
				// CHECK IS DIAD
				hitColliders[i].GetComponent<HealthScript>().CheckImAlive();
			}
		}
	}
}
