using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// On every monster: walks to the tower and hits it, takes the arrows', the spikes' and the
/// tower's damage, and dies at HP 0.
/// </summary>
public class HealthScript : MonoBehaviour {

	public float HP = 2;
	public int attackDamage = 1;
	public float attackSpeed = 1f;
	public int gold = 1;
	public int score = 1;
	public float towerEffectDMG = 1;

	public static bool bossIsDead = false;
	public bool imBoss = false;
	public bool isNearTower = false;
	public Animator animator;
	public Vector2 speed = new Vector2(40, 0);
	public Vector2 startSpeed;
	public Vector2 direction = new Vector2(-1, 0);
	public bool goingBack = false;
	// 1 = full damage; the boss's block halves it.
	public float bossBlockModyficator = 1f;
	public bool bossSmashEffect = false;
	public bool towetPoisonEffect = false;
	public bool towetPoisonEffectDMG = false;
	public bool towetCrystalEffect = false;

	private float attackTime;
	private bool isDead = false;

	void Start () {
		animator = GetComponent<Animator>();
		startSpeed = speed;
		animator.SetBool("isMoving", true);
		// A boss coming in starts its level's fight afresh.
		if (imBoss) {
			bossIsDead = false;
		}
	}

	void Update () {
		if (!isNearTower) {
			transform.position = transform.position + new Vector3(direction.x * speed.x, direction.y * speed.y, 0) * Time.deltaTime;
		}
		else if (!goingBack) {
			attackTime += Time.deltaTime;
			if (attackTime >= attackSpeed) {
				// The smash hits twice as hard.
				TowerScript.TowerHP -= bossSmashEffect ? attackDamage * 2 : attackDamage;
				attackTime = 0;
			}
		}
		if (towetPoisonEffectDMG) {
			towetPoisonEffectDMG = false;
			StartCoroutine(Poison());
		}
		if (towetCrystalEffect) {
			towetCrystalEffect = false;
			HP -= towerEffectDMG;
			CheckImAlive();
		}
	}

	/// <summary>
	/// One hit a second for three seconds.
	/// </summary>
	IEnumerator Poison () {
		for (int i = 0; i < 3; i++) {
			yield return new WaitForSeconds(1);
			HP -= towerEffectDMG;
			CheckImAlive();
		}
		towetPoisonEffect = false;
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.GetComponent<TowerScript>() != null) {
			isNearTower = true;
			animator.SetBool("isNearTower", true);
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		ShotScript shot = other.GetComponent<ShotScript>();
		if (shot != null) {
			HP -= shot.damage * bossBlockModyficator;
			PlayerData.hittedEnemys++;
			ArrowRotator arrow = other.GetComponent<ArrowRotator>();
			if (arrow != null && arrow.arrowType == SkillType.ExplodingSpear) {
				arrow.ExplodingSpearSkill();
			} else {
				Destroy(other.gameObject);
			}
			CheckImAlive();
		}
		if (other.GetComponent<SpikesSkill>() != null) {
			HP -= SpikesSkill.spikesDMG;
			SpikesSkill.SpikesHP -= attackDamage;
			CheckImAlive();
		}
	}

	/// <summary>
	/// At HP 0 or less, once: the kill is counted, gold and score are paid, and the monster goes.
	/// </summary>
	public void CheckImAlive () {
		if (HP <= 0 && !isDead) {
			isDead = true;
			PlayerData.EnemysKilled++;
			PlayerData.EnemysNumber--;
			EnemyWavesSystem.enemysKillesInThisWave++;
			TowerScript.coins += gold;
			TowerScript.points += score;
			GameObject.Find("Gold").GetComponent<Text>().text = "Gold: " + TowerScript.coins;
			GameObject.Find("Score").GetComponent<Text>().text = "Score: " + TowerScript.points;
			if (imBoss) {
				bossIsDead = true;
			}
			Destroy(gameObject);
		}
	}
}
