using UnityEngine;

/// <summary>
/// A sensor rig that copies the bike's position and rotation in LateUpdate, after the bike has
/// moved, and steers it with the same random-turn rules as Nave's AI.
/// </summary>
public class Seguir : MonoBehaviour {

    public GameObject moto;
    public GameObject lejos;
    public GameObject cerca;
    public GameObject der;
    public GameObject izq;
    private float tiempo;
    private float rt;
    void Start()
    {
        tiempo = Time.time;
        rt = Random.Range(2f, 4f);
    }

	void LateUpdate () {
        transform.position = moto.transform.position;
        transform.eulerAngles = moto.transform.eulerAngles;
	}

    /// <summary>
    /// The turns here call Nave directly. A bike whose ia flag is set already turns from the same
    /// sensors in Nave.Update, so this leaves it alone: two turns in one step would send it back
    /// into its own wall.
    /// </summary>
    void Update()
    {
        if (moto.GetComponent<Nave>().ia) return;
        if (cerca.GetComponent<Sensor>().contacto)
        {
            int cual = Random.Range(0, 2);
            if (cual == 0)
            {
                if (der.GetComponent<Sensor>().contacto == false) moto.GetComponent<Nave>().Der();
                else moto.GetComponent<Nave>().Izq();
            }
            else
            {
                if(izq.GetComponent<Sensor>().contacto==false)moto.GetComponent<Nave>().Izq();
                else moto.GetComponent<Nave>().Der();
            }
            tiempo = Time.time;
            rt = Random.Range(2f, 4f);
        }
        if (lejos.GetComponent<Sensor>().contacto == false && tiempo<Time.time-rt)
        {
            if (der.GetComponent<Sensor>().contacto == false && izq.GetComponent<Sensor>().contacto==false)
            {
                int cual = Random.Range(0, 2);
                if (cual == 0)
                {
                    if (der.GetComponent<Sensor>().contacto == false) moto.GetComponent<Nave>().Der();
                    else moto.GetComponent<Nave>().Izq();
                }
                else
                {
                    if (izq.GetComponent<Sensor>().contacto == false) moto.GetComponent<Nave>().Izq();
                    else moto.GetComponent<Nave>().Der();
                }
                

                tiempo = Time.time;
                rt = Random.Range(2f, 4f);
            }
            
        }
    }
	
}
