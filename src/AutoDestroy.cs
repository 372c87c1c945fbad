/*
 * Destroys its GameObject once the attached particle system has finished playing. Objects without
 * one stay alive.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroy : MonoBehaviour 
{
	private ParticleSystem ps;

	void Start ()
	{
		ps = gameObject.GetComponent<ParticleSystem>();
	}

	
	void Update ()
	{
		if (ps != null && ps.IsAlive() == false)
		{
			Destroy(gameObject);
		}
	}
	
	IEnumerator DestroyAfterTime()
	{
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}
}
