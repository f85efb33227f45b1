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

	/// <summary>
	/// The server owns the block and sets the synced values that the clients follow.
	/// </summary>
	[ServerCallback]
	void EnviarTrans(){
		if(!NetworkServer.active) return;

		// Sends only after moving more than 0.1 units, limiting updates per frame.
		if(Vector3.Distance(transform.position,lastPos) > maximo){
			syncPos = transform.position;
			syncSca = transform.localScale;
			lastPos = transform.position;
		}
	}

	[Command]
	void CmdEnviarTrans(Vector3 pos,Vector3 sca){
		syncPos = pos;
		syncSca = sca;
	}

	/// <summary>
	/// On a client, position eases toward the synced value at rate 15 per second; scale snaps with no
	/// smoothing. The server's own copy keeps its transform.
	/// </summary>
	void lerpTrans(){
		if(isServer) return;
		transform.position = Vector3.Lerp(transform.position,syncPos,Time.deltaTime * lerpRate);
		transform.localScale = syncSca;
	}
}
