/*
 * Acts as a trail segment that destroys bikes. When a collider tagged "Player" enters its trigger,
 * that object is deactivated and an explo instance appears at its position. The bike number is
 * read only from the names Moto1 to Moto4. In CTF mode a flag holding that bike is released, then
 * the CTF component on the General object gets Borrar with the number; otherwise the General
 * component does.
 */
using UnityEngine;

public class Luz : MonoBehaviour {

    public int jugador;
    public GameObject explo;
    public bool esCtf;

	// Update is called once per frame
	void Update () {
	    
	}

    void OnTriggerEnter(Collider obj){
        if (obj.tag == "Player")
        {
            obj.gameObject.SetActive(false);//para desactivar la moto.
            Instantiate(explo, obj.transform.position,Quaternion.identity);//explosión
            if (esCtf)
            {
                // BanderaRoja is checked for bikes 1 and 2, and BanderaAzul for 3 and 4. A flag is
                // reset only when its pos equals the crashing bike's number and movido is true;
                // for example, Moto2 with BanderaRoja.pos 2 clears pegar and sets pos to 0.
                if(obj.name == "Moto1" && GameObject.Find("BanderaRoja").GetComponent<Bandera>().pos == 1 && GameObject.Find("BanderaRoja").GetComponent<Bandera>().movido){
                    GameObject.Find("BanderaRoja").GetComponent<Bandera>().pegar = false; 
                    GameObject.Find("BanderaRoja").GetComponent<Bandera>().pos = 0;
                }
                if(obj.name == "Moto2" && GameObject.Find("BanderaRoja").GetComponent<Bandera>().pos == 2 && GameObject.Find("BanderaRoja").GetComponent<Bandera>().movido){ 
                    GameObject.Find("BanderaRoja").GetComponent<Bandera>().pegar = false;
                    GameObject.Find("BanderaRoja").GetComponent<Bandera>().pos = 0;
                }
                if(obj.name == "Moto3" && GameObject.Find("BanderaAzul").GetComponent<Bandera>().pos == 3 && GameObject.Find("BanderaAzul").GetComponent<Bandera>().movido){
                    GameObject.Find("BanderaAzul").GetComponent<Bandera>().pegar = false;
                    GameObject.Find("BanderaAzul").GetComponent<Bandera>().pos = 0;
                }
                if(obj.name == "Moto4" && GameObject.Find("BanderaAzul").GetComponent<Bandera>().pos == 4 && GameObject.Find("BanderaAzul").GetComponent<Bandera>().movido){
                    GameObject.Find("BanderaAzul").GetComponent<Bandera>().pegar = false;
                    GameObject.Find("BanderaAzul").GetComponent<Bandera>().pos = 0;
                }
                // Borrar runs after any flag reset. A Player object with any other name is still
                // disabled and exploded but never reported.
                if(obj.name == "Moto1")GameObject.Find("General").GetComponent<CTF>().Borrar(1);
                if(obj.name == "Moto2")GameObject.Find("General").GetComponent<CTF>().Borrar(2);
                if(obj.name == "Moto3")GameObject.Find("General").GetComponent<CTF>().Borrar(3);
                if(obj.name == "Moto4")GameObject.Find("General").GetComponent<CTF>().Borrar(4);
            }
            else
            {
                if(obj.name == "Moto1")GameObject.Find("General").GetComponent<General>().Borrar(1);
                if(obj.name == "Moto2")GameObject.Find("General").GetComponent<General>().Borrar(2);
                if(obj.name == "Moto3")GameObject.Find("General").GetComponent<General>().Borrar(3);
                if(obj.name == "Moto4")GameObject.Find("General").GetComponent<General>().Borrar(4);
            }
            
            
        }
    }
}
