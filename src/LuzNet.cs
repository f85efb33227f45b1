/*
 * When a Player-tagged collider enters, stops its NeoMove, enables its PJRespawn screen, and
 * creates explo locally at its position.
 */
using UnityEngine;
using UnityEngine.Networking;

public class LuzNet : NetworkBehaviour {
	[SerializeField] private GameObject explo;

	void OnTriggerEnter(Collider obj){
		if(obj.tag == "Player"){
			obj.GetComponent<NeoMove>().enabled = false;
			obj.GetComponent<PJRespawn>().enabled = true;
			Instantiate(explo,obj.transform.position,Quaternion.identity);
		}
	}
}
