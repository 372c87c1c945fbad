/*
 * Gates the player's fire button. Each frame it reads a click and refreshes its reference to the
 * WeaponScript on the object named "Shot". It calls Attack(false) only when no menu or summary
 * blocks input and the pointer's angle from this object lies strictly between minAngle and
 * maxAngle. Start copies those limits into ArrowRotator's static fields and adds unit bonuses to
 * damage.
 */
using UnityEngine;

public class ShotScript : MonoBehaviour {
	public int damage = 0;
	public int minAngle = -80;
	public int maxAngle = 40;
	public bool isHit = false;
	private WeaponScript weapon;
	private bool mouseIsOnMenuLabel = false;

	void Start(){
		ArrowRotator.maxAngle = maxAngle;
		ArrowRotator.minAngle = minAngle;
		SetUnitDamage ();
		if (audio != null){
			audio.Play();
		}
		mouseIsOnMenuLabel = false;
	}
	
	void Update () {

		bool shoot = Input.GetButtonDown("Fire1");
		// The weapon is looked up only when this object has a parent not named
		// RainOfArrows(Clone); otherwise the value from an earlier frame stays in use.
		if (transform.parent != null && transform.parent.name != "RainOfArrows(Clone)") {
			weapon = GameObject.Find ("Shot").GetComponent<WeaponScript> ();		
		}

		// Clicks are ignored outside the allowed angle range, while the endless summary is
		// showing and while the pointer is over a menu label.
		if (shoot && !AimsTooLowOrTooHigh () && !EndlessMode.endlessSummary && !mouseIsOnMenuLabel && weapon != null) {		
				weapon.Attack (false);		
			}
		}
	
	/// <summary>
	/// The angle runs from this object to the pointer projected 10 units in front of the camera. A
	/// pointer straight above gives 90 degrees, which exceeds the default maxAngle of 40 and blocks
	/// the shot.
	/// </summary>
	private bool AimsTooLowOrTooHigh(){
		Vector3 mousePos = Input.mousePosition;
		mousePos.z = 10f;
		Vector3 objectPos = Camera.main.ScreenToWorldPoint(mousePos);
		objectPos.x = objectPos.x - transform.position.x;
		objectPos.y = objectPos.y - transform.position.y;
		float angle = Mathf.Atan2(objectPos.y,objectPos.x)*Mathf.Rad2Deg;
		if (angle > minAngle && angle < maxAngle) {
			return false;
		}
		return true;
	}

	public void MouseOverButton(){
		mouseIsOnMenuLabel = true;
	}

	public void MouseLeaveButton(){
		mouseIsOnMenuLabel = false;
	}

	/// <summary>
	/// Bonuses add to the inspector value. A FrostArcher with unitsLevel[3] of 2 gets 0 + 3 + 2 =
	/// 5; unit types that aren't listed add nothing.
	/// </summary>
	private void SetUnitDamage(){
		switch (PlayerData.myActualUnit) {
		case UnitType.ArmourdeArcher:
			damage++;
			if (PlayerData.unitsLevel[2] > 1){
				damage += 2;
			}
			break;
		case UnitType.FrostArcher:
			damage += 3;
			if (PlayerData.unitsLevel[3] > 1){
				damage += 2;
			}
			break;
		case UnitType.Spearman:
			damage += 3;
			if (PlayerData.unitsLevel[5] > 1){
				damage += 2;
			}
			break;
		case UnitType.GoldenArcher:
			damage += 5;
			if (PlayerData.unitsLevel[4] > 1){
				damage += 2;
			}
			break;
		case UnitType.BlackSpearman:
			damage += 7;
			if (PlayerData.unitsLevel[6] > 1){
				damage += 2;
			}
			break;
		}
	}
}
