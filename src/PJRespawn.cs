/*
 * The death screen LuzNet enables: the local player presses the button or Return to move to a
 * random Respawn-tagged point.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PJRespawn : NetworkBehaviour {
	[SerializeField] private GUISkin piel;
	[SerializeField] private Texture2D fondo;

	void OnGUI () {
		GUI.skin = piel;
		if(isLocalPlayer){
			GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),fondo,ScaleMode.StretchToFill);
			if(GUI.Button(new Rect(Screen.width*0.415f,Screen.height*0.37f,Screen.width*0.17f,Screen.height*0.26f),string.Empty) || Input.GetKeyDown(KeyCode.Return)){
				// Random.Range with ints excludes the upper bound, so r is an index from 0 to
				// count minus 1.
				int r = Random.Range(0,GameObject.FindGameObjectsWithTag("Respawn").Length);
				transform.position = GameObject.FindGameObjectsWithTag("Respawn")[r].transform.position;
				// pos 2 faces 180 degrees; re-enabling NeoMove and disabling this screen resumes
				// the race.
				GetComponent<NeoMove>().pos = 2;
				GetComponent<NeoMove>().enabled = true;
				GetComponent<PJRespawn>().enabled = false;
			}//if
		}//if
	}//OnGUI
}//PJRespawn
