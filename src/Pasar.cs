using UnityEngine;

/// <summary>
/// Carries the menu choices into the game scene. It is kept alive by DontDestroyOnLoad in Menu.
/// </summary>
public class Pasar : MonoBehaviour {
	public int jugadores;
	public bool ia;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
