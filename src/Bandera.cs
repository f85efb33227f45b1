/*
 * Capture-the-flag flag that rides on an opposing moto once touched, goes back to base when a
 * teammate touches it after it was taken, and makes its team win through CTF.Ganar when another
 * flag reaches it at home. The blue flag is taken by Moto3 and Moto4 and guarded by Moto1 and
 * Moto2; the red flag is the reverse.
 */
using UnityEngine;

public class Bandera : MonoBehaviour {

	public bool azul; // FALSE = ROJO
	public bool pegar; // SI ESTA JUGANDO
	/// <summary>
	/// Carrier number, 1 to 4, matching the names Moto1 to Moto4; 0 leaves the flag where it is.
	/// </summary>
	public int pos;
	/// <summary>
	/// True once the flag has left its base; a return by a teammate clears it.
	/// </summary>
	public bool movido;

	// Update is called once per frame
	void LateUpdate () {
		// Done in LateUpdate so the flag snaps onto the carrier after the carrier has moved this
		// frame.
		if (pegar) {
			if (pos != 0) {
				if (pos == 1) {
					transform.position = GameObject.Find ("Moto1").transform.position;
				}
				if (pos == 2) {
					transform.position = GameObject.Find ("Moto2").transform.position;
				}
				if (pos == 3) {
					transform.position = GameObject.Find ("Moto3").transform.position;
				}
				if (pos == 4) {
					transform.position = GameObject.Find ("Moto4").transform.position;
				}
			}
		}
	}

	void OnTriggerEnter(Collider obj){
		if (azul) { // BANDERA AZUL
			if (obj.name == "Moto3" && !pegar) {
				pos = 3;
				pegar = true;
				movido = true;
			} else if (obj.name == "Moto4" && !pegar) {
				pos = 4;
				pegar = true;
				movido = true;
			} else if (obj.name == "Moto1" && movido && !pegar) {
				// The blue base is at z = -200 and the red base at z = 200, the same sides where
				// CTF respawns Moto1/2 and Moto3/4.
				transform.position = new Vector3 (0, 0, -200);
				movido = false;
			} else if (obj.name == "Moto2" && movido && !pegar) {
				transform.position = new Vector3 (0, 0, -200);
				movido = false;
			}
		} else {
			if (obj.name == "Moto1" && !pegar) {
				pos = 1;
				pegar = true;
				movido = true;
			} else if (obj.name == "Moto2" && !pegar) {
				pos = 2;
				pegar = true;
				movido = true;
			} else if (obj.name == "Moto3" && movido && !pegar) {
				transform.position = new Vector3 (0, 0, 200);
				movido = false;
			} else if (obj.name == "Moto4" && movido && !pegar) {
				transform.position = new Vector3 (0, 0, 200);
				movido = false;
			}
		}
		// A flag scores only while it is still at home, so red at home gives Ganar(1) and blue at
		// home gives Ganar(2).
		if (obj.tag == "Bandera") {
			if(!movido && !azul){
				GameObject.Find("General").GetComponent<CTF> ().Ganar (1);
			}
			if(!movido && azul){
				GameObject.Find("General").GetComponent<CTF> ().Ganar (2);
			}
		}
	}
}
