/*
 * Draws a blank-labelled button whose click destroys Generated_Track and every object tagged
 * TrackCollider, powerup or weaponPickUp, then loads the scene named menu.
 */
using System;
using UnityEngine;

[Serializable]
public class returnToMenu : MonoBehaviour
{
	public GUISkin theButton;

	public GameObject level;

	public virtual void OnGUI()
	{
		GUI.skin = theButton;
		if (GUI.Button(new Rect(64f, 64f, 256f, 128f), string.Empty))
		{
			// GameObject.Find and FindGameObjectsWithTag return only active objects, so inactive
			// ones are left in place.
			level = GameObject.Find("Generated_Track");
			if (level)
			{
				UnityEngine.Object.Destroy(level);
			}
			GameObject[] trackColliders = GameObject.FindGameObjectsWithTag("TrackCollider");
			for (int i = 0; i < trackColliders.Length; i++)
			{
				UnityEngine.Object.Destroy(trackColliders[i]);
			}
			GameObject[] powerups = GameObject.FindGameObjectsWithTag("powerup");
			for (int j = 0; j < powerups.Length; j++)
			{
				UnityEngine.Object.Destroy(powerups[j]);
			}
			GameObject[] weapons = GameObject.FindGameObjectsWithTag("weaponPickUp");
			for (int k = 0; k < weapons.Length; k++)
			{
				UnityEngine.Object.Destroy(weapons[k]);
			}
			Application.LoadLevel("menu");
		}
	}
}
