using UnityEngine;

/// <summary>
/// On the "Shot" object: fires the arrow prefab from here toward the aim.
/// </summary>
public class WeaponScript : MonoBehaviour {

	public static float publicShotAngle;
	public Transform shotPrefab;

	/// <summary>
	/// Fires nothing while the boss's freeze beam is on or the game is stopped.
	/// </summary>
	public void Attack(bool isEnemy) {
		if (MonsterSpecialSkill.bossFreezeBeam || TowerScript.gameIsStoped) {
			return;
		}
		Vector3 aim = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
		publicShotAngle = Mathf.Atan2(aim.y, aim.x) * Mathf.Rad2Deg;
		Instantiate(shotPrefab, transform.position, Quaternion.AngleAxis(publicShotAngle, Vector3.forward));
		PlayerData.Shots++;
	}
}
