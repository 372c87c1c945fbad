using UnityEngine;

/// <summary>
/// Moves the object along the way it faces, speed.x units per second.
/// </summary>
public class MovementScript : MonoBehaviour {

	public Vector2 speed = new Vector2(600, 0);

	void Update () {
		transform.position = transform.position + transform.right * speed.x * Time.deltaTime;
	}
}
