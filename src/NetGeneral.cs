/*
 * Shows the count of Luz-tagged objects in a 200 by 25 box at the top-right corner.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetGeneral : NetworkBehaviour {
	void Start () {
	}//Start

	void Update () {
	}//Update

	void OnGUI(){
		GUI.Box(new Rect(Screen.width - 200,0,200,25),string.Empty + GameObject.FindGameObjectsWithTag("Luz").Length);
	}//OnGUI
}//NetGeneral
