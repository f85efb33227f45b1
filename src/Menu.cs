/*
 * Runs the splash screen, main menu, credits and loading screen as one immediate-mode GUI state
 * machine on estado: 0 is the splash, 1 the menu, 4 the credits, 2, 3 and 6 start loading Juego,
 * CTF and Linea, and 5 shows the load bar. OnGUI can run several times per frame, so each loading
 * state starts its coroutine and moves to 5 in the same call, which keeps a load from starting
 * twice. Before Juego loads, the player count and ia flag are copied into the Pasar object.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour {

    private int estado;
    public Texture2D inicial;
    public Texture2D menu; //menu principal
    public Texture2D creditos;
    public Texture2D cargando;
    public Texture2D barra;

    public Texture2D selec;
    public GUISkin piel;
    public GUISkin nada;

    public bool ia=false;
    /// <summary>
    /// LoadALevel sets this before its first yield. State 5 draws nothing while it is null.
    /// </summary>
    private AsyncOperation async;

    //audio
    [SerializeField]
    private Texture2D vol;
    [SerializeField]
    private Texture2D novol;

    public float x,y,w,h;

    public int jugadores = 4;

    private bool audio = true;


    /// <summary>
    /// Lets the speaker icon start in line with the listener's current volume. Any volume other
    /// than exactly 0 counts as on.
    /// </summary>
    void Start()//saber si tengo audio al inicio
    {
        if (AudioListener.volume == 0)
        {
            audio = false;
        }
        else
        {
            audio = true;
        }
    } 


	IEnumerator LoadALevel (string levelName)//rutina para cargar la barra de carga
	{
		
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}

    void OnGUI()
    {
        GUI.skin=nada;
        // This check comes before state 5, so the bar starts drawing in the same call. States 3
        // and 2 are checked after state 5, so their bar first appears on the next OnGUI call.
        if (estado == 6)//pasar a juego, pero  con barra de loading.
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), cargando, ScaleMode.StretchToFill);
            StartCoroutine(LoadALevel("Linea"));
            estado = 5;

        }

        if (estado == 5 && async!=null){//barra de loading
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), cargando, ScaleMode.StretchToFill);
            // The bar width is the screen width times progress; for example, progress 0.5 on a
            // 1280-pixel-wide screen gives 640 pixels.
            GUI.DrawTexture(new Rect(0, 0,Screen.width*async.progress,Screen.height), barra, ScaleMode.StretchToFill);//multiplicamos a la barra en x por el progreso de la carga

        }


        if (estado == 4)//creditos
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), creditos, ScaleMode.StretchToFill);

            // An empty-text button covering the whole screen turns any click or tap into a return
            // to the menu.
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty))
            {
                estado = 1;
            }

        }

        if (estado == 3 ){
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), cargando, ScaleMode.StretchToFill);
            StartCoroutine(LoadALevel("CTF"));
            estado = 5;

        }

        if (estado == 2 ){//mandar los datos de jugadores y dificultad de IA a la segunda escena
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), cargando, ScaleMode.StretchToFill);
            GameObject.Find("Pasar").GetComponent<Pasar>().jugadores = jugadores;
            GameObject.Find("Pasar").GetComponent<Pasar>().ia = ia;
            // DontDestroyOnLoad keeps the Pasar object alive when Juego replaces this scene, so
            // the values just written are still there.
            DontDestroyOnLoad(GameObject.Find("Pasar"));
            StartCoroutine(LoadALevel("Juego"));
            estado = 5;

        }
        if (estado==1)//menú
        {
            
            GUI.skin = piel;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), menu, ScaleMode.StretchToFill);//menú
            // Buttons have no text and sit over regions of the menu texture. They are sized as
            // screen fractions so they scale with resolution. This one leads to state 2 and the
            // Juego scene.
            if (GUI.Button(new Rect(Screen.width*0.13f, Screen.height*0.28f, Screen.width*0.2f,Screen.height*0.29f), string.Empty))//linea
            {
                estado = 2;
            }
            if (GUI.Button(new Rect(Screen.width * 0.11f, Screen.height * 0.59f, Screen.width * 0.05f, Screen.height * 0.08f), string.Empty))//1 player
            {
                jugadores = 1;
                ia = true;
            }
            if (GUI.Button(new Rect(Screen.width * 0.165f, Screen.height * 0.59f, Screen.width * 0.05f, Screen.height * 0.08f), string.Empty))//2 player
            {
                jugadores = 2;
            }
            if (GUI.Button(new Rect(Screen.width * 0.185f, Screen.height * 0.68f, Screen.width * 0.08f, Screen.height * 0.14f), string.Empty))//IA
            {
               // The toggle only sticks with 2 players, because 4 forces ia off and 1 forces it
               // on. For example, jugadores 2 with ia false becomes true.
               ia = !ia;
                if (jugadores == 4) ia = false;
                if (jugadores == 1) ia = true;
            }

            if (jugadores == 1) GUI.DrawTexture(new Rect(Screen.width * 0.11f, Screen.height * 0.59f, Screen.width * 0.05f, Screen.height * 0.08f), selec, ScaleMode.StretchToFill);
            if (jugadores == 2) GUI.DrawTexture(new Rect(Screen.width * 0.165f, Screen.height * 0.59f, Screen.width * 0.05f, Screen.height * 0.08f),selec, ScaleMode.StretchToFill);
            if (ia) GUI.DrawTexture(new Rect(Screen.width * 0.185f, Screen.height * 0.68f, Screen.width * 0.08f, Screen.height * 0.14f),selec, ScaleMode.StretchToFill);
            
            // Leads to state 6, which loads the Linea scene.
            if (GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.28f, Screen.width*0.2f,Screen.height*0.29f), string.Empty))//bloques
            {
                estado = 6;
            }
            if (GUI.Button(new Rect(Screen.width*0.695f, Screen.height*0.28f, Screen.width*0.2f,Screen.height*0.29f), string.Empty))//CTF
            {
                estado = 3;
            }

            GUI.DrawTexture(new Rect(Screen.width * 0.75f, Screen.height * 0.62f, Screen.width * 0.08f, Screen.height * 0.12f),selec, ScaleMode.StretchToFill);//ctf


            if (GUI.Button(new Rect(Screen.width*0.43f, Screen.height*0.85f, Screen.width*0.18f,Screen.height*0.12f), string.Empty))//creditos
            {
                estado = 4;
            }

            if (audio)//audio
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.9f, Screen.height * 0.83f, Screen.width * 0.085f, Screen.height * 0.15f), vol, ScaleMode.StretchToFill);
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.9f, Screen.height * 0.83f, Screen.width * 0.085f, Screen.height * 0.15f), novol, ScaleMode.StretchToFill);
            }
            if (GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.83f, Screen.width * 0.085f, Screen.height * 0.15f), string.Empty))
            {
                // Muting writes volume 0 and unmuting writes 1, so any other starting level
                // becomes full volume on the first unmute.
                audio = !audio;
                if (!audio) AudioListener.volume = 0;
                else AudioListener.volume = 1;
            }
        }
        
        if (estado==0)//pantalla de inicio
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), inicial, ScaleMode.StretchToFill);
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty))
            {
                estado = 1;
                // The AudioSource on this object starts playing only when the splash is dismissed.
                GetComponent<AudioSource>().Play();
            }
        }
    }
	
}
