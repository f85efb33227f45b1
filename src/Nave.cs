/*
 * Drives one bike along four headings and lays its light trail. A Luz segment is spawned where the
 * current straight began; each Update centres it between that point and the bike and stretches it
 * along the travel axis. A turn starts a fresh segment and leaves the old one at its last length.
 * Turns come from keys, from touch corners, or, when ia is set, from four Sensor objects with
 * random timing.
 */
using UnityEngine;

public class Nave : MonoBehaviour {

    public bool inicia = true;
    private float vel;
    public int pos;    //0 aba 1 der 2 arriba 3 izq
    public bool ia;
    public GameObject luz;
    private Vector3 inicial;
    private GameObject ultima;

    public int control;
    public AudioClip aIzq;
    public AudioClip aDer;
    private float tTocar;

    public GameObject chispas;

    public bool esCTF;

    public GameObject lejos;
    public GameObject cerca;
    public GameObject der;
    public GameObject izq;
    private float tiempo;
    private float rt;
	// Use this for initialization
	void Start () {
        // Starting the AI timer here makes the first random turn on open road wait 2 to 4 seconds.
        if(ia){
            tiempo = Time.time;
            rt = Random.Range(2f, 4f);
        }
        
        Inicio();
        tTocar = Time.time;
	}

    /// <summary>
    /// Records the start point of the first straight and spawns its segment. Clearing inicia means
    /// Update calls this again only if inicia is set back to true.
    /// </summary>
    void Inicio()
    {
        inicial = transform.position;
        ultima = Instantiate(luz, inicial, Quaternion.identity) as GameObject;
        ultima.GetComponent<Luz>().jugador = control;
        inicia = false;
    }
	
	// Update is called once per frame
	void Update () {

        if (inicia)
        {
            Inicio();
        }
        
        // Takes the midpoint with y pinned to 0. For example, inicial z 0 with the bike at z -10
        // puts the segment centre at z -5.
        ultima.transform.position = new Vector3((inicial.x + transform.position.x) / 2, 0, (inicial.z + transform.position.z) / 2);
        if (pos == 0 || pos == 2)
        {
            // The scale uses the signed distance, so that example gives a z scale of -10. Because
            // the segment is centred, the sign does not move its ends.
            ultima.transform.localScale = new Vector3(0.3f, 1, transform.position.z-inicial.z);
        }
        if (pos == 1 || pos == 3)
        {
            ultima.transform.localScale = new Vector3(transform.position.x-inicial.x, 1, 0.3f);
        }

        if (ia == false)
        {
            //controles
            
            if (Input.GetKeyDown(KeyCode.S) && control == 1){Der();}
            if (Input.GetKeyDown(KeyCode.A) && control == 1){Izq();}



            if (control == 1)
            {
                // Touch y counts up from the bottom. In CTF mode and in multiplayer, the top-right
                // corner turns right and the bottom-right turns left. With one player, the
                // bottom-left and bottom-right corners turn left and right.
                if (esCTF)
                {
                    Rect derI = new Rect((Screen.width * 0.7f), (Screen.height * 0.7f), (Screen.width * 0.3f), (Screen.height * 0.3f));
                    Rect izqI = new Rect((Screen.width * 0.7f), (Screen.height * 0), (Screen.width * 0.3f), (Screen.height * 0.3f));
                    foreach (Touch touch in Input.touches)
                    {
                        // A Began touch counts only if more than 0.01 s has passed since tTocar,
                        // which updates even on a miss. A second touch in the same frame is
                        // therefore ignored.
                        if (touch.phase == TouchPhase.Began && tTocar < Time.time - (0.01f))
                        {
                            
                            if (derI.Contains(touch.position)) Der();
                            if (izqI.Contains(touch.position)) Izq();
                            tTocar = Time.time;
                        }
                    }
                }
                else if (GameObject.Find("General").GetComponent<General>().jugadores == 1)
                {
                    Rect izqI = new Rect((Screen.width * 0), (Screen.height * 0), (Screen.width * 0.3f), (Screen.height * 0.3f));
                    Rect derI = new Rect((Screen.width * 0.7f), (Screen.height * 0), (Screen.width * 0.3f), (Screen.height * 0.3f));
                    foreach (Touch touch in Input.touches)
                    {
                        if (touch.phase == TouchPhase.Began && tTocar < Time.time - (0.01f))
                        {
                            if (izqI.Contains(touch.position)) Izq();
                            if (derI.Contains(touch.position)) Der();
                            tTocar = Time.time;
                        }
                    }
                }
                else
                {
                    Rect derI = new Rect((Screen.width * 0.7f), (Screen.height * 0.7f), (Screen.width * 0.3f), (Screen.height * 0.3f));
                    Rect izqI = new Rect((Screen.width * 0.7f), (Screen.height * 0), (Screen.width * 0.3f), (Screen.height * 0.3f));
                    foreach (Touch touch in Input.touches)
                    {
                        if (touch.phase == TouchPhase.Began && tTocar < Time.time - (0.01f))
                        {
                            if (derI.Contains(touch.position)) Der();
                            if (izqI.Contains(touch.position)) Izq();
                            tTocar = Time.time;
                        }
                    }
                }
                
            }

            // Keys by control are S and A for 1, H and G for 2, L and K for 3, and the arrow keys
            // for 4, each pair being right then left.
            if (Input.GetKeyDown(KeyCode.H) && control == 2) { Der(); }
            if (Input.GetKeyDown(KeyCode.G) && control == 2){Izq();}
            if (Input.GetKeyDown(KeyCode.L) && control == 3) { Der(); }
            if (Input.GetKeyDown(KeyCode.K) && control == 3){Izq();}
            if (Input.GetKeyDown(KeyCode.RightArrow) && control == 4) { Der(); }
            if (Input.GetKeyDown(KeyCode.LeftArrow) && control == 4){Izq();}

            // Player 4 uses the left edge: the bottom-left corner turns right and the top-left
            // corner turns left.
            if (control == 4)
            {
                Rect izqN = new Rect((Screen.width * 0), (Screen.height * 0.7f), (Screen.width * 0.3f), (Screen.height * 0.3f));
                Rect derN = new Rect((Screen.width * 0), (Screen.height * 0), (Screen.width * 0.3f), (Screen.height * 0.3f));
                foreach (Touch touch in Input.touches)
                {
                    if (touch.phase == TouchPhase.Began && tTocar < Time.time - (0.01f))
                    {
                        if (izqN.Contains(touch.position)) Izq();
                        if (derN.Contains(touch.position)) Der();
                        tTocar = Time.time;
                    }
                }
            }
            

        }
        else//ia
        {
            UsarIA();
        }

        // Yaw is 90 times pos degrees. It is set after input, so a turn taken this frame steers
        // the next FixedUpdate.
        transform.eulerAngles = new Vector3(0, 90 * pos, 0);
	}

    /// <summary>
    /// When the near sensor is hit, the bike turns at once. Random.Range(0, 2) picks 0 or 1; the
    /// chosen side is used if its sensor is clear, otherwise the other side. The timer then
    /// restarts.
    /// </summary>
    private void UsarIA()
    {
        if (cerca.GetComponent<Sensor>().contacto)
        {
            int cual = Random.Range(0, 2);
            {
                if (cual == 0)
                {
                    if (der.GetComponent<Sensor>().contacto == false) Der();
                    else Izq();
                }
                else
                {
                    if (izq.GetComponent<Sensor>().contacto == false) Izq();
                    else Der();
                }
            }
            tiempo = Time.time;
            rt = Random.Range(2f, 4f);
        }
        // On open road with both side sensors clear, the bike also turns at random once the delay
        // passes. For example, tiempo 10 and rt 3 allow it only after Time.time exceeds 13.
        if (lejos.GetComponent<Sensor>().contacto == false && tiempo < Time.time - rt)
        {
            if (der.GetComponent<Sensor>().contacto == false && izq.GetComponent<Sensor>().contacto == false){
                int cual = Random.Range(0, 2);
                    if (cual == 0)
                    {
                        if (der.GetComponent<Sensor>().contacto == false) Der();
                        else Izq();
                    }
                    else
                    {
                        if (izq.GetComponent<Sensor>().contacto == false) Izq();
                        else Der();
                    }
                

                tiempo = Time.time;
                rt = Random.Range(2f, 4f);
            }
            
        }
       
    }

    void FixedUpdate()
    {
        // Speed rises by 0.01 per physics step from 0 toward 1, taking about 100 steps. The move
        // is along local z, so it follows the yaw.
        if (vel < 1) vel += 0.01f;
        transform.Translate(0, 0, vel);
    }

    public void Izq()
    {
        if (pos > 0)
        {
            pos--;
        }
        else
        {
            pos = 3;
        }

        inicial = transform.position;
        // The previous segment is no longer referenced and keeps its last stretch. The new one is
        // first stretched on the next Update.
        ultima = Instantiate(luz, inicial, Quaternion.identity) as GameObject;
        ultima.GetComponent<Luz>().jugador = control;
        GetComponent<AudioSource>().clip = aIzq;
        GetComponent<AudioSource>().Play();
    }

    public void Der()
    {
        if (pos < 3)
        {
            pos++;
        }
        else { pos = 0; }

        inicial = transform.position;
        ultima = Instantiate(luz, inicial, Quaternion.identity) as GameObject;
        ultima.GetComponent<Luz>().jugador = control;
        GetComponent<AudioSource>().clip = aDer;
        GetComponent<AudioSource>().Play();
    }
    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Player")
        {
            Instantiate(chispas, transform.position,Quaternion.identity);
        }
    }
    
}
