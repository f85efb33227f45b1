/*
 * For the local player, unparents the camera and recolors objeto; other copies destroy their
 * camera, so each machine keeps one camera.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Activador : NetworkBehaviour {

	[SerializeField] public GameObject camara;
	[SerializeField] public GameObject objeto;
	[SerializeField] public Material color;

	void Start () {
		if(isLocalPlayer){
			camara.transform.parent = null;
			camara.transform.SetParent(null);
			objeto.GetComponent<Renderer>().material = color;
		}else{
			Destroy(camara.gameObject);
		}
	}
}
