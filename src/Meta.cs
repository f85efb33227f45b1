/*
 * A Player-tagged collider entering marks that player's NeoMove as the winner and asks the server
 * to spawn final at height 1000.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Meta : NetworkBehaviour {
	[SerializeField] private GameObject final;

	void OnTriggerEnter(Collider obj){
		if(obj.tag == "Player"){
			obj.GetComponent<NeoMove>().gano = true;
			CmdFinal();
		}
	}

	[Command]
	void CmdFinal(){
		GameObject go = Instantiate(final,new Vector3(0f,1000f,0f),Quaternion.identity) as GameObject;
		NetworkServer.Spawn(go);
	}
}
