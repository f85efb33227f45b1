/*
 * Runs a two-team capture-the-flag match. Borrar removes a player's light trails and starts a
 * timer, and Update puts that moto back at its team's start 3 seconds later. Bandera calls Ganar,
 * which stores the winning team in fin, hides flags, motos and cameras, and switches to a spinning
 * full-screen camera. OnGUI then shows the winner, may play one ad, and offers replay or menu
 * buttons. Before the match ends, it only draws the controls overlay.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class CTF : MonoBehaviour {

	/// <summary>
	/// Indexed by fin - 1, so team 1 uses entry 0 and team 2 uses entry 1.
	/// </summary>
	public Texture2D[] ganador = new Texture2D[2];

	public GameObject cam1, cam2, cam3, cam4, moto1, moto2, moto3, moto4, banderaRoja, banderaAzul;
	/// <summary>
	/// False while a moto is waiting to respawn; each has a matching t_ time.
	/// </summary>
	bool pj1 = true, pj2 = true, pj3 = true, pj4 = true;
	float t_1, t_2, t_3, t_4;

	/// <summary>
	/// mostrado false means an ad is still owed; sad lets the ad roll in Ganar happen only once.
	/// </summary>
	bool mostrado = true, sad = true;

	/// <summary>
	/// 0 while playing, otherwise the winning team (1 or 2) passed to Ganar.
	/// </summary>
	public int fin;

	public GameObject camaux;
	int aux;

	public GUISkin piel;
	public Texture2D final, controles;
	private float tControl;

	float tad;
	int rand;

	float tRetraso;
	

	void Awake(){
		//UnityAds
		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_ADS_GAME_ID", false);
		}
	}

	void Start () {
		tControl = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (fin != 0) {
			aux++;
			// Turns the camera one degree per frame, so its speed depends on the frame rate.
			camaux.transform.eulerAngles = new Vector3 (30, aux, 0);
		} else {
			if(!pj1){
				// Example: Borrar(1) at 10 s makes this true on the first frame after 13 s.
				if(t_1 < Time.time - 3){
					// Team 1 starts at z = -200 facing 0 degrees with Nave.pos 0, and team 2
					// starts at z = 200 facing 180 degrees with Nave.pos 2.
					moto1.transform.position = new Vector3(-100,0,-200);
					moto1.transform.eulerAngles = new Vector3(0,0,0);
					moto1.GetComponent<Nave>().pos = 0;
					moto1.GetComponent<Nave>().inicia = true;
					moto1.SetActive(true);
					pj1 = true;
				}
			}
			if(!pj2){
				if(t_2 < Time.time - 3){
					moto2.transform.position = new Vector3(100,0,-200);
					moto2.transform.eulerAngles = new Vector3(0,0,0);
					moto2.GetComponent<Nave>().pos = 0;
					moto2.GetComponent<Nave>().inicia = true;
					moto2.SetActive(true);
					pj2 = true;
				}
			}
			if(!pj3){
				if(t_3 < Time.time - 3){
					moto3.transform.position = new Vector3(-100,0, 200);
					moto3.transform.eulerAngles = new Vector3(0,180,0);
					moto3.GetComponent<Nave>().pos = 2;
					moto3.GetComponent<Nave>().inicia = true;
					moto3.SetActive(true);
					pj3 = true;
				}
			}
			if(!pj4){
				if(t_4 < Time.time - 3){
					moto4.transform.position = new Vector3(100, 0, 200);
					moto4.transform.eulerAngles = new Vector3(0,180,0);
					moto4.GetComponent<Nave>().pos = 2;
					moto4.GetComponent<Nave>().inicia = true;
					moto4.SetActive(true);
					pj4 = true;
				}
			}
		}
		
	}

	public void Borrar (int jugador){
		// Trails are removed for any jugador, but only 1 to 4 start a respawn timer.
		GameObject[] remove = GameObject.FindGameObjectsWithTag ("Luz");
		foreach (GameObject remo in remove) {
			if (remo.GetComponent<Luz>().jugador == jugador){
				Destroy (remo.gameObject);
			}
		}
		
		if (jugador == 1) {
			pj1 = false;
			t_1 = Time.time;
		}
		if (jugador == 2) {
			pj2 = false;
			t_2 = Time.time;
		}
		if (jugador == 3) {
			pj3 = false;
			t_3 = Time.time;
		}
		if (jugador == 4) {
			pj4 = false;
			t_4 = Time.time;
		}
	}

	void OnGUI(){
		GUI.skin = piel;
		if (fin == 1 || fin == 2) {
			// For the first second after Ganar, only the winner image shows.
			if (tad > Time.time - 1){
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ganador[fin - 1]);
			}else{
				// An ad is waited for until 5 s after the end; then the result shows without it.
				if (Advertisement.IsReady() && !mostrado) {
					Advertisement.Show(); mostrado = true;
				}else if(tRetraso < Time.time - 5){
					mostrado = true;
				}
				if(!Advertisement.isShowing && mostrado){
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), final);
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ganador[fin - 1]);
					// Replay reloads the current level, either from the left button or the Return
					// key.
					if(GUI.Button(new Rect(Screen.width * 0.21f,Screen.height * 0.64f,Screen.width * 0.175f, Screen.height * 0.27f), string.Empty) || Input.GetKeyDown(KeyCode.Return)){
						Application.LoadLevel(Application.loadedLevel);
					}
					if(GUI.Button(new Rect(Screen.width * 0.65f,Screen.height * 0.64f,Screen.width * 0.145f, Screen.height * 0.27f), string.Empty)){
						Application.LoadLevel("Menu");
					}
				}
			}
		}
		else{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), controles);
		}
	}

	public void Ganar(int ganador){
		fin = ganador;
		banderaAzul.SetActive (false);
		banderaRoja.SetActive (false);
		cam1.SetActive (false);
		cam2.SetActive (false);
		cam3.SetActive (false);
		cam4.SetActive (false);
		moto1.SetActive (false);
		moto2.SetActive (false);
		moto3.SetActive (false);
		moto4.SetActive (false);
		camaux.GetComponent<Camera> ().rect = new Rect (0, 0, 1, 1);
		camaux.SetActive (true);

		if (sad) {
			tad = Time.time;
			// Range(0,100) gives 0 to 99, so values under 50 make an ad owed half the time.
			rand = Random.Range(0,100);
			tRetraso = Time.time;
			if(rand < 50){
				mostrado = false;
			}
			sad = false;
		}
	}
}
