/*
 * Drives a player that moves forward on its own and turns in 90-degree steps from arrow keys or
 * corner touches. The number of Finish-tagged objects sets the phase: exactly one means racing,
 * and more than one means the round is over and OnGUI shows the result and an ad. Each turn by the
 * local player is sent to the server, which stores pos and spawns a trail segment named for this
 * player.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Advertisements;

public class NeoMove : NetworkBehaviour {
	private float vel;
	/// <summary>
	/// Starts outside the 0 to 3 range of pos, so the first ActualizarPos call always sends pos and
	/// spawns the first segment.
	/// </summary>
	int viejaPos = 5;
	[SyncVar] public int pos;
	private Vector3 inicial;
	public string control;
	public bool inicia = true;
	public GameObject camara;
	public GameObject objeto;
	public Material luces;
	public Material color;
	public AudioClip aIzq;
	public AudioClip aDer;
	public bool gano;
	public Texture2D controles;
	public Texture2D victoria;
	public Texture2D derrota;
	[SerializeField] private GameObject luz;
	private float tTocar, tRetraso, tad;
	private bool mostrado = true;
	private bool sad = true;

	void Awake(){
		if(Advertisement.isSupported){
			Advertisement.Initialize("YOUR_GAME_ID",false);
		}
	}//Awake

	void Start (){
		tTocar = Time.time;
	}

	/// <summary>
	/// Names the object by its netId so MovLuzNet can find it by name.
	/// </summary>
	void Inicio(){	//Obtienes la ID del Network
		control = GetComponent<NetworkIdentity>().netId.ToString();
		name = control;
		inicia = false;
	}//Inicio

	void Update () {
		if(GameObject.FindGameObjectsWithTag("Finish").Length == 1){
			// Disabling stops later Update, FixedUpdate and OnGUI calls on non-local copies.
			if(!isLocalPlayer) GetComponent<NeoMove>().enabled = false;
			if(inicia)Inicio();
			if(Input.GetKeyDown(KeyCode.RightArrow)) Der();
			if(Input.GetKeyDown(KeyCode.LeftArrow)) Izq();
			if(isLocalPlayer) ActualizarPos();
			// Each pos step is a quarter turn: pos 1 faces 90 degrees, pos 3 faces 270.
			transform.eulerAngles = new Vector3(0f,pos*90,0f);
		}//if
	}//Update

	void FixedUpdate(){
		if(GameObject.FindGameObjectsWithTag("Finish").Length == 1){
			// Speed rises by 0.01 per fixed step, reaching about 1 unit per step after roughly 100
			// steps.
			if(vel < 1f) vel += 0.01f;
			transform.Translate(0f,0f,vel);
		}//if
	}//FixedUpdate

	void OnGUI(){
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),controles,ScaleMode.StretchToFill);
		// Round over: result shows for one second, then an ad is tried until 5 s after the end, then
		// the result again.
		if(GameObject.FindGameObjectsWithTag("Finish").Length > 1){
			// sad lets this setup run only once.
			if(sad){
				tad = Time.time;
				mostrado = false;
				sad = false;
				tRetraso = Time.time;
			}//if
			if(tad > Time.time - 1f){
				if(gano){
					GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),victoria,ScaleMode.StretchToFill);
				}else{
					GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),derrota,ScaleMode.StretchToFill);
				}//if
			}else{
				if(Advertisement.IsReady() && !mostrado){
					Advertisement.Show();
					mostrado = true;
				}else if(tRetraso < Time.time - 5f){
					mostrado = true;
				}//if
				if(!Advertisement.isShowing && mostrado){
					if(gano){
						GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),victoria,ScaleMode.StretchToFill);
					}else{
						GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),derrota,ScaleMode.StretchToFill);
					}//if
				}//if
			}//if
		}//if

		// Touch positions have a bottom-left origin, so these regions are the lower-left and
		// lower-right 30% corners.
		Rect izq = new Rect(Screen.width * 0,Screen.height * 0,Screen.width * 0.3f,Screen.height * 0.3f);
		Rect der = new Rect(Screen.width * 0.7f,Screen.height * 0,Screen.width * 0.3f,Screen.height * 0.3f);

		foreach(Touch t in Input.touches){
			if(t.phase == TouchPhase.Began){
				if(tTocar < Time.time - 0.01f){
					if(izq.Contains(t.position)){
						GetComponent<NeoMove>().Izq();
					}//if
					if(der.Contains(t.position)){
						GetComponent<NeoMove>().Der();
					}//if
					// Stamping tTocar after the first accepted touch rejects any other touch in
					// the same frame.
					tTocar = Time.time;
				}//if
			}//if
		}//foreach
	}//OnGUI

	void Izq(){
		// Wraps around: pos 0 goes to 3.
		if(pos > 0) pos = pos - 1;
		else pos = 3;
		GetComponent<AudioSource>().clip = aIzq;
		GetComponent<AudioSource>().Play();
	}//Izq

	void Der(){
		// Wraps around: pos 3 goes to 0.
		if(pos < 3) pos = pos + 1;
		else pos = 0;
		GetComponent<AudioSource>().clip = aDer;
		GetComponent<AudioSource>().Play();
	}//Der

	[ClientCallback]
	void ActualizarPos(){
		if(!NetworkClient.active) return;

		if(viejaPos != pos) {
			CmdEnviarPos(pos);
			CmdLuz(control);
			viejaPos = pos;
		}//if
	}//ActualizarPos

	[Command]
	void CmdEnviarPos(int ps){
		pos = ps;
	}//CmdEnviarPos

	/// <summary>
	/// Spawns a trail segment that MovLuzNet stretches behind the named player until its next turn.
	/// </summary>
	[Command]
	void CmdLuz(string jugador){
		GameObject go = Instantiate(luz,transform.position,Quaternion.identity) as GameObject;
		go.GetComponent<MovLuzNet>().player = jugador;
		NetworkServer.Spawn(go);
	}//CmdLuz
}//NeoMove
