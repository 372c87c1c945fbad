using UnityEngine;

/// <summary>
/// On the boss: while bossFreezeBeam is set, the freeze beam shows for beamTime seconds, then the
/// flag clears.
/// </summary>
public class MonsterSpecialSkill : MonoBehaviour {

	public static bool bossFreezeBeam = false;
	public float beamTime = 1f;
	private bool beamIsOn = false;

	void Update () {
		if (bossFreezeBeam && !beamIsOn) {
			beamIsOn = true;
			GetComponent<FreezeBeamEffect>().ActivateBeam();
			Invoke("BeamOff", beamTime);
		}
	}

	private void BeamOff () {
		GetComponent<FreezeBeamEffect>().DeactivateBeam();
		bossFreezeBeam = false;
		beamIsOn = false;
	}
}
