/*
 * Draws a pause button over the game. Pressing it sets Time.timeScale to 0, which stops physics
 * steps, and shows the pause screen with resume and menu buttons.
 */
using UnityEngine;

public class Pausa : MonoBehaviour {

    [SerializeField]
    private Texture2D sinPausa;
    [SerializeField]
    private Texture2D enPausa;
    [SerializeField]
    private GUISkin piel;
	
	private bool pausado = false;

    void OnGUI(){
        GUI.skin = piel;
        if(pausado){  
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), enPausa, ScaleMode.StretchToFill);
            if (GUI.Button(new Rect(Screen.width * 0.21f, Screen.height * 0.64f, Screen.width * 0.175f, Screen.height * 0.27f), string.Empty))
            {
                Time.timeScale = 1f;
                pausado = false;
            }
            if (GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.64f, Screen.width * 0.145f, Screen.height * 0.27f), string.Empty))
            {
                // Time.timeScale is global and survives a scene load, so it is reset to 1 before
                // Menu loads; otherwise that scene would start frozen.
                Time.timeScale = 1f;
                Application.LoadLevel("Menu");   
            }
        }
        else
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),sinPausa, ScaleMode.StretchToFill);
            if (GUI.Button(new Rect(Screen.width*0.48f, Screen.height*0.02f, Screen.width*0.08f,Screen.height*0.14f), string.Empty))
            {
                Time.timeScale = 0f;
                pausado = true;
            } 
        }

    }
	
}
