/*
 * Draws the main menu on every GUI pass: a full-screen background, then two textless 256x128
 * buttons, each drawn with its own skin, loading the race or track-creation scene.
 */
using UnityEngine;

public class menu : MonoBehaviour {

	public Texture mainMenuTexture;
	public GUISkin defaultSkin, playButton, createButton;

	public virtual void OnGUI ()
	{	
		GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), mainMenuTexture, ScaleMode.ScaleAndCrop);
		GUI.skin = playButton;
		if (GUI.Button(new Rect(Screen.width/2-382, Screen.height/2+128, 256, 128), ""))
			Application.LoadLevel("race");
		GUI.skin = createButton;
		if (GUI.Button (new Rect (Screen.width/2+128, Screen.height/2+128, 256, 128), ""))
			Application.LoadLevel ("trackCreation");
		// Restores the default skin once both buttons are drawn.
		GUI.skin = defaultSkin;
	}
}
