/*
 * Aims a child beam, found as BeamShooter/Beam, at the object named Unit and switches its renderer
 * on or off. Start hides the beam, ActivateBeam aims it and shows it, and DeactivateBeam hides it
 * again.
 */
using UnityEngine;

public class FreezeBeamEffect : MonoBehaviour {

    private float x;
    private float y;
    private float angleAB;
    private float incidenceAngle;

	// Use this for initialization
	void Start ()
    {

        transform.FindChild("BeamShooter").FindChild("Beam").renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    public void ActivateBeam()
    {
        x = transform.FindChild("BeamShooter").transform.position.x - GameObject.Find("Unit").transform.position.x;
        y = GameObject.Find("Unit").transform.position.y - transform.FindChild("BeamShooter").transform.position.y;

        // Example: Unit 1 to the left of and 1 above BeamShooter gives x = 1 and y = 1, an angle
        // of 45, and a rotation of -45 degrees about Z.
        incidenceAngle = Mathf.Atan2(y, x) * Mathf.Rad2Deg;

        transform.FindChild("BeamShooter").transform.rotation = Quaternion.AngleAxis(-incidenceAngle, Vector3.forward);
        transform.FindChild("BeamShooter").FindChild("Beam").renderer.enabled = true;

    }

    public void DeactivateBeam()
    {
        transform.FindChild("BeamShooter").FindChild("Beam").renderer.enabled = false;
    }

    void BeamAim()
    {
        Vector3 mousePosition = GameObject.Find("Unit").transform.position;
        mousePosition.z = 10;
        Vector3 diff = Camera.main.ScreenToWorldPoint(mousePosition);
        diff -= transform.FindChild("BeamShooter").transform.position;
    }

}
