/*
 * Settings screen that shows the current resolution, fullscreen state and quality level. It lists
 * a button for each supported resolution and each quality level, plus a fullscreen toggle, and
 * applies whatever is clicked at once.
 */
using UnityEngine;

public class Config : MonoBehaviour {

	public Texture2D fondo;
	public GUISkin piel, botones;
	bool completo;

	// Use this for initialization
	void Start () {
		completo = Screen.fullScreen;
	}

	void OnGUI(){
		GUI.skin = botones;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fondo);
		// Example: at 1080 pixels high the font is (int)21.6 = 21.
		GUI.skin.button.fontSize = (int)(Screen.height * 0.02f);
		GUI.skin.box.fontSize = (int)(Screen.height * 0.02f);

		GUI.Box(new Rect(Screen.width * 0.125f, Screen.height * 0.28f, Screen.width * 0.2f, Screen.height * 0.06f), Screen.width + " x " + Screen.height);
		GUI.Box(new Rect(Screen.width * 0.43f, Screen.height * 0.28f, Screen.width * 0.14f, Screen.height * 0.06f), "" + Screen.fullScreen);
		GUI.Box(new Rect(Screen.width * 0.72f, Screen.height * 0.28f, Screen.width * 0.14f, Screen.height * 0.06f), QualitySettings.names[QualitySettings.GetQualityLevel()]);

		int i = 0;
		foreach(Resolution res in Screen.resolutions){
			// Rows start at 36% of the height and each is 3% tall, so the buttons stack with no
			// gap.
			if(GUI.Button(new Rect(Screen.width * 0.125f, Screen.height * 0.36f + Screen.height * 0.03f * i, Screen.width * 0.2f, Screen.height * 0.03f), res.width + " x " + res.height)){
				Screen.SetResolution (res.width, res.height, Screen.fullScreen);
			}
			i++;
		}
		// The toggle flips the local copy read in Start and then applies it.
		if (GUI.Button(new Rect(Screen.width * 0.43f, Screen.height * 0.36f, Screen.width * 0.14f, Screen.height * 0.03f), "" + completo)) {
			completo = !completo;
			Screen.fullScreen = completo;
		}
		i = 0;
		foreach (string name in QualitySettings.names) {
			if(GUI.Button(new Rect(Screen.width * 0.72f, Screen.height * 0.36f + Screen.height * 0.03f * i, Screen.width * 0.14f, Screen.height * 0.03f), name)){
				// i follows the order of QualitySettings.names, so it is the index of the clicked
				// name; true also applies the expensive changes.
				QualitySettings.SetQualityLevel (i, true);
			}
			i++;
		}

		GUI.skin = piel;
		if(GUI.Button(new Rect(Screen.width * 0.44f,Screen.height * 0.77f,Screen.width * 0.12f, Screen.height * 0.21f), string.Empty)){
			Application.LoadLevel("Menu");
		}
	}
}
