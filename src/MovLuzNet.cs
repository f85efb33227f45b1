/*
 * Stretches a trail segment from where the named player stood when the segment started to where it
 * is now, until that player turns. The player string matches the object name that NeoMove.Inicio
 * assigns.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MovLuzNet : NetworkBehaviour {
	[SyncVar] public string player;
	private Vector3 inicial;
	private int pos;
	private bool iniciar = true;
	private bool mover = true;

	void Start () {
		if(isServer) mover = true;
	}

	void Update () {
		if(player != string.Empty && mover){
			if(iniciar){
				pos = GameObject.Find(player).GetComponent<NeoMove>().pos;
				inicial = GameObject.Find(player).transform.position;
				transform.name = "Luz " + player;
				iniciar = false;
			}else{
				// After a turn, this frame still updates once, then the segment stays fixed.
				if(pos != GameObject.Find(player).GetComponent<NeoMove>().pos) mover = false;
				// The segment is centered on the midpoint: with start z 0 and player z 10, center
				// z is 5 and, for pos 0 or 2, scale z is 10.
				transform.position = new Vector3((inicial.x + GameObject.Find(player).transform.position.x)/2f,
				0f,(inicial.z + GameObject.Find(player).transform.position.z)/2f);
				if(pos == 0 || pos == 2) transform.localScale = new Vector3(0.3f,1f,GameObject.Find(player).transform.position.z - inicial.z);
				if(pos == 1 || pos == 3) transform.localScale = new Vector3(GameObject.Find(player).transform.position.x - inicial.x, 1f, 0.3f);
			}//if
		}//if
	}//Update
}
