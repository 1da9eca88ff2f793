/*
 * Forces the screen to landscape-left orientation when the component starts.
 */
using UnityEngine;

public class lockOrentation : MonoBehaviour {

	public virtual void Start () {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public virtual void Update () {

	}
}
