/*
 * Keeps a networked player's transform in sync. The local player sends its position when it has
 * moved more than 0.5 units and its rotation when it has turned more than 5 degrees. The server
 * stores these in SyncVars, and the other copies ease toward them.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PJSync : NetworkBehaviour {

	[SyncVar]
	Vector3 syncPos;

	[SyncVar]
	Quaternion syncRot;

	public float lerpRate = 15;

	public Transform pj;
	Vector3 lastPos;
	Quaternion lastRot;
	
	void FixedUpdate () {
		PasarTrans ();
		LerpTrans ();
	}

	/*----------------- LERP -------------------*/
	void LerpTrans(){
		if(!isLocalPlayer){
			// In FixedUpdate, deltaTime is the fixed step, so with a 0.02 s step and lerpRate 15
			// each step closes 30% of the gap.
			pj.position = Vector3.Lerp(pj.position, syncPos, Time.deltaTime * lerpRate);
			pj.rotation = Quaternion.Lerp(pj.rotation, syncRot, Time.deltaTime * lerpRate);
		}
	}

	/*------------- EN LOS SERVIDORES ----------*/
	[Command]
	void CmdPosToServer(Vector3 pos){
		syncPos = pos;
	}

	[Command]
	void CmdRotToServer(Quaternion rot){
		syncRot = rot;
	}

	/*------------------- CLIENTE ----------------*/
	[ClientCallback]
	void PasarTrans(){
		if (!NetworkClient.active) {
			return;
		}
		if (isLocalPlayer) {
			if(Vector3.Distance(pj.transform.position, lastPos) > 0.5){
				CmdPosToServer(pj.position);
				lastPos = pj.transform.position;
			}
			if (Quaternion.Angle(pj.transform.rotation, lastRot) > 5) {
				CmdRotToServer(pj.rotation);
				lastRot = pj.transform.rotation;
			}
		}
	}

}
