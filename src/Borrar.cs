using UnityEngine;

/// <summary>
/// Destroys its own object a little over tiempo seconds after Start.
/// </summary>
public class Borrar : MonoBehaviour {

	public float tiempo;
	float ini;

	void Start () {
		ini = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if (ini < Time.time - tiempo) {
			Destroy (gameObject);
		}
	}
}
