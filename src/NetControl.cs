using UnityEngine;
using UnityEngine.Networking;

public class NetControl : NetworkBehaviour {
	[SerializeField] private GameObject luz;
	[SerializeField] private GameObject iniciar;
	[SerializeField] private GUISkin piel;
	[SerializeField] private Texture2D fondo;
	[SerializeField] private Texture2D[] jugadores = new Texture2D[0];

	void Start () {
		// On the server only, spawns 500 random light objects across the map.
		if(!isServer) return;
		for(int i = 0;i < 500;i++){
			GameObject go = Instantiate(luz,new Vector3(Random.Range(-400f,400f),1f,Random.Range(-500f,400f)), Quaternion.identity) as GameObject;
			go.transform.localScale = new Vector3(Random.Range(1f,10f),2f,Random.Range(1f,10f));
			NetworkServer.Spawn(go);
		}//for
	}//Start

	void Update () {
	}//Update

	void OnGUI(){
		GUI.skin = piel;
		GUI.skin.button.fontSize = (int)(Screen.height * 0.025f);
		// No "Finish" object means still in the lobby.
		if(GameObject.FindGameObjectsWithTag("Finish").Length < 1){
			GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),fondo,ScaleMode.StretchToFill);
			// Picks the lobby picture by player count, when there is one for that count.
			int cuantos = GameObject.FindGameObjectsWithTag("Player").Length;
			if(cuantos > 0 && cuantos <= jugadores.Length) GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),jugadores[cuantos - 1],ScaleMode.StretchToFill);
			// Start appears on the server only, with two or more players; spawning the
			// "Finish"-tagged object begins the race for everyone.
			if(isServer && cuantos > 1 && GUI.Button(new Rect(Screen.width*0.8f,Screen.height*0.9f,Screen.width*0.2f,Screen.height*0.1f),"Start")){
				GameObject go = Instantiate(iniciar,new Vector3(0f,1000f,0f),Quaternion.identity) as GameObject;
				NetworkServer.Spawn(go);
			}//if
		}//if
	}//OnGUI
}
