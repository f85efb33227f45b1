/*
 * Runs a last-moto-standing match for 1 to 4 human players, read in Awake from the Pasar object
 * together with whether empty slots get AI. Awake sets up cameras, switches AI on for filled
 * slots, and marks unused motos dead. Borrar marks a moto dead and removes its light trails.
 * Update counts survivors and ends the match when fewer than two remain. OnGUI draws the controls
 * during play, then the winner image, an optional ad, and replay or menu buttons.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class General : MonoBehaviour {

	public int jugadores = 2;
	bool pj1 = true, pj2 = true, pj3 = true, pj4 = true, ia;
	
	// -1 CONTINUA - 0 GANA NINGUNO - 1 GANA JUGADOR 1 - ...  - 4 GANA JUGADOR 4
	int fin = -1;
	/// <summary>
	/// Indexed directly by fin: entry 0 is for no winner and entries 1 to 4 are for each player.
	/// </summary>
	public Texture2D[] ganador = new Texture2D[5];
	/// <summary>
	/// Indexed by jugadores - 1.
	/// </summary>
	public Texture2D[] controles = new Texture2D[3];
	public GameObject cam1, cam2, cam3, cam4, moto1, moto2, moto3, moto4, ia2, ia3, ia4;

	bool mostrado = true, sad = true;

	public GameObject camaux;
	int aux;

	public GUISkin piel;
	public Texture2D final;
	private float tControl;

	float tRetraso;

	float tad;
	int rand;

	public float x, y, w, h;



	void Awake(){
		//UnityAds
		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_ADS_GAME_ID", false);
		}

		// SEGUN CUANTOS JUGADORES HAYA SE ACTIVA O DESACTIVA
		jugadores = GameObject.Find("Pasar").GetComponent<Pasar>().jugadores;
		ia = GameObject.Find("Pasar").GetComponent<Pasar>().ia;
		// One player gets cam1 full screen, and motos 2 to 4 are driven by AI.
		if(jugadores == 1){
			cam1.GetComponent<Camera>().rect = new Rect(0,0,1,1);
			cam2.SetActive(false);
			cam3.SetActive(false);
			cam4.SetActive(false);
			ia2.SetActive(true);
			ia3.SetActive(true);
			ia4.SetActive(true);
			moto2.GetComponent<Nave>().ia = true;
			moto3.GetComponent<Nave>().ia = true;
			moto4.GetComponent<Nave>().ia = true;
		}
		// Two players use cam1 and cam4; motos 2 and 3 are either AI or removed and counted as
		// dead.
		if(jugadores == 2){
			cam1.SetActive(true);
			cam4.SetActive(true);
			cam2.SetActive(false);
			cam3.SetActive(false);
			if(ia){
				ia2.SetActive(true);
				ia3.SetActive(true);
				moto2.GetComponent<Nave>().ia = true;
				moto3.GetComponent<Nave>().ia = true;
			}else{
				moto2.SetActive(false);
				moto3.SetActive(false);
				pj2 = false;
				pj3 = false;
			}
		}
		// With three players, cam3 is off and the spinning camaux is turned on in its place.
		if(jugadores == 3){
			cam3.SetActive(false);
			camaux.SetActive(true);
			if(ia){
				ia3.SetActive(true);
				moto3.GetComponent<Nave>().ia = true;
			}else{
				moto3.SetActive(false);
				pj3 = false;
			}
		}
	}

	void Start () {
		tControl = Time.time;
	}

	
	// Update is called once per frame
	void Update () {
		// PARA PONER LA CAMARA DANDO VUELTAS
		if (jugadores == 3 || fin != -1) {
			aux++;
			camaux.transform.eulerAngles = new Vector3 (30, aux, 0);
		}

		// EMPIEZA EL JUEGO Y HASTA QUE QUEDE SOLO 1, EL ULTIMO ES EL GANADOR
		int contador = 0;
		if(pj1){ contador++; }
		if(pj2){ contador++; }
		if(pj3){ contador++; }
		if(pj4){ contador++; }

		// At most one pj flag can still be true here. Example: only pj2 left gives contador 1 and
		// fin 2; none left gives fin 0.
		if (contador < 2) {
			if(pj1){ fin = 1; }
			if(pj2){ fin = 2; }
			if(pj3){ fin = 3; }
			if(pj4){ fin = 4; }
			if(contador == 0){ fin = 0; }
			cam1.SetActive(false);
			cam2.SetActive(false);
			cam3.SetActive(false);
			cam4.SetActive(false);
			moto1.SetActive(false);
			moto2.SetActive(false);
			moto3.SetActive(false);
			moto4.SetActive(false);
			camaux.GetComponent<Camera>().rect = new Rect(0,0,1,1);
			camaux.SetActive(true);
			// Update keeps running this block every frame after the end, so sad limits the ad roll
			// to once; values 0 to 32 owe an ad, 33 out of 100.
			if(sad){ // SOLO SE REPITE UNA VEZ O ME PONE MOSTRADO TRUE
				tad = Time.time;
				rand = Random.Range(0,100);
				tRetraso = Time.time;
				if(rand < 33){
					mostrado = false;
				}
				sad = false;
			}
		}
	}

	/*--------------- PINTA CALAVERA FINAL -----------------*/
	void OnGUI(){
		GUI.skin = piel;
		if (fin != -1) {
			if(tad > Time.time - 1){
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ganador[fin]);
			}else{
				if ( Advertisement.IsReady() && !mostrado) {
					Advertisement.Show(); mostrado = true;
				}else if(tRetraso < Time.time - 5){
					mostrado = true;
				}
				if(!Advertisement.isShowing && mostrado){
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ganador[fin]);
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), final);
					if(GUI.Button(new Rect(Screen.width * 0.21f,Screen.height * 0.64f,Screen.width * 0.175f, Screen.height * 0.27f), string.Empty) || Input.GetKeyDown(KeyCode.Return)){
						Application.LoadLevel(Application.loadedLevel);
					}
					if(GUI.Button(new Rect(Screen.width * 0.65f,Screen.height * 0.64f,Screen.width * 0.145f, Screen.height * 0.27f), string.Empty)){
						// Pasar is destroyed only on the way to the menu. Replay leaves it, so the
						// reloaded level reads the same jugadores and ia in Awake.
						Destroy(GameObject.Find("Pasar"));
						Application.LoadLevel("Menu");
					}
				}
			}
		} else {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), controles[jugadores - 1]);
			// Once every human is dead, camaux spectates, and each OnGUI call removes a random AI
			// so the match ends quickly.
			if(jugadores == 1 && !pj1){
				cam1.SetActive(false);
				camaux.GetComponent<Camera>().rect = new Rect(0,0,1,1);
				camaux.SetActive(true);
				camaux.transform.Rotate(0,5*Time.deltaTime,0);
				// The integer Range excludes its maximum, so this picks 2, 3 or 4; the two-player
				// case below picks 2 or 3.
				int rand = Random.Range(2,5);
				Borrar(rand);
			}
			if(jugadores == 2 && !pj1 && !pj4){
				cam1.SetActive(false);
				cam4.SetActive(false);
				camaux.GetComponent<Camera>().rect = new Rect(0,0,1,1);
				camaux.SetActive(true);
				camaux.transform.Rotate(0,5*Time.deltaTime,0);
				int rand = Random.Range(2,4);
				Borrar(rand);
			}
		}
	}

	/// <summary>
	/// Calling it again for a player who is already dead only clears trails again.
	/// </summary>
	public void Borrar (int jugador){
		if (jugador == 1) { pj1 = false; }
		if (jugador == 2) { pj2 = false; }
		if (jugador == 3) { pj3 = false; }
		if (jugador == 4) { pj4 = false; }
		GameObject[] remove = GameObject.FindGameObjectsWithTag ("Luz");
		foreach (GameObject lu in remove) {
			if (lu.GetComponent<Luz>().jugador == jugador){
				Destroy (lu.gameObject);
			}
		}
	}
}
