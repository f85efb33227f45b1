using UnityEngine;
using UnityEngine.Networking;

public class LuzSync : NetworkBehaviour {

	[SyncVar] private Vector3 syncPos;
	[SyncVar] private Vector3 syncSca;
	private Vector3 lastPos;
	private float maximo = 0.1f, lerpRate = 15f;

	void Update () {
		EnviarTrans();
		lerpTrans();
	}

	[ClientCallback]
	void EnviarTrans(){
		if(!NetworkClient.active) return;

		// Sends only after moving more than 0.1 units, limiting commands per frame.
		if(Vector3.Distance(transform.position,lastPos) > maximo){
			CmdEnviarTrans(transform.position,transform.localScale);
			lastPos = transform.position;
		}
	}

	[Command]
	void CmdEnviarTrans(Vector3 pos,Vector3 sca){
		syncPos = pos;
		syncSca = sca;
	}

	/// <summary>
	/// Position eases toward the synced value at rate 15 per second; scale snaps with no smoothing.
	/// </summary>
	void lerpTrans(){
		transform.position = Vector3.Lerp(transform.position,syncPos,Time.deltaTime * lerpRate);
		transform.localScale = syncSca;
	}
}
