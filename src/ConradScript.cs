/*
 * Represents Conrad in the end fight. Start copies inspector damage and HP into statics that other
 * code reads and writes. Each frame Update pulls HP back from staticHP. The HP bar is updated only
 * when EndFightSystem.textEnd and updateHP are both set, and Conrad is marked dead at HP 0 or
 * below. Entering and leaving the "RaananCollider" trigger toggles conradCanFight and
 * EndFightSystem.movementStop.
 */
using UnityEngine;
using System.Collections;


public class ConradScript : MonoBehaviour
{
	public static bool conradCanFight;
	public static float staticConradWeakDMG;
	public static float staticConradStrongDMG;
	public static float conradBlockModyficator;
	public static float staticHP;
	
	public float conradWeakDMG;
	public float conradStrongDMG;
	public float HP;
	public UnityEngine.UI.Slider conradHpBar;
	
	private Animator conradAnimator;
	public static bool updateHP;
	
	// Use this for initialization
	void Start ()
	{
		staticConradWeakDMG = conradWeakDMG;
		staticConradStrongDMG = conradStrongDMG;
		staticHP = HP;
		conradHpBar.maxValue = HP;
		conradHpBar.value = HP;
		conradBlockModyficator = 1f;
	}

	// Update is called once per frame
	void Update ()
	{	
		// staticHP is the value that counts. Writing the HP field directly is overwritten here on
		// the next frame.
		HP = staticHP;
		if(EndFightSystem.textEnd && updateHP)
		{
			conradHpBar.value = HP;
			// Cleared so the bar and death check run once per request.
			updateHP = false;
			if(HP <= 0)
			{
				EndFightSystem.conradIsDeath = true;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "RaananCollider")
        {
			EndFightSystem.movementStop = true;
			conradCanFight = true;
			// With a skill active, movementStop is set again after 2 seconds. Otherwise it is
			// released at once, undoing the stop set above.
			if(EndFightSystem.publicSkillIsActive)
			{
				StartCoroutine("WaitForIdle");
			}
			else
			{
				EndFightSystem.movementStop = false;
			}
        }
    }
	
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag == "RaananCollider")
        {
			conradCanFight = false;
			EndFightSystem.movementStop = false;
		}
	}
	
	IEnumerator WaitForIdle()
	{
		yield return new WaitForSeconds(2);
		EndFightSystem.movementStop = true;
	}
}
