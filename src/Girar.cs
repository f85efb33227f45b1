/*
 * Spins the object by the rotar angles on every physics step.
 */
using UnityEngine;

public class Girar : MonoBehaviour {

	public Vector3 rotar;

	void FixedUpdate () {
		transform.Rotate (rotar);
	}
}
