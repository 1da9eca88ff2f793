/*
 * A follow camera that, on each late update, sits at the player's position plus a moving average
 * of the last maxLen offsets (distBehind along the player's forward, height along its up) and then
 * looks at the player. Start seeds the ring buffer with the first offset; OnPreCull resets the
 * camera matrices before each cull.
 */
using UnityEngine;

public class trackGenFollow : MonoBehaviour {
	public GameObject player;
	public Vector3 offsetPos;

	Vector3[] posArray;
	public int maxLen;
	Vector3 posAvg;
	int iter;
	bool maxed;
	public int height;
	public int distBehind;
	Camera cam;

	public virtual void Start (){
		// maxLen must be at least 1 for this buffer and the modulo wrap.
		posArray = new Vector3[maxLen];
		cam= (Camera)GetComponent ("Camera");

		Vector3 behind = distBehind*player.transform.forward;
		Vector3 up = height*player.transform.up;
		Vector3 cameraPos = behind + up;

		posAvg = cameraPos;
		posArray [iter] = cameraPos;
		iter++;
		iter %= maxLen;
	}

	public virtual void OnPreCull () {
		cam.ResetWorldToCameraMatrix ();
		cam.ResetProjectionMatrix ();
		cam.projectionMatrix = cam.projectionMatrix * Matrix4x4.Scale(new Vector3(1, 1, 1));
	}
	
	public virtual void LateUpdate () {
		if(player) {
			Vector3 behind = distBehind*player.transform.forward;
			Vector3 up = height*player.transform.up;
			Vector3 pos = player.transform.position;
			Vector3 cameraPos = behind + up;

			if (maxed) {
				// With a full window, rebuilds the sum, swaps the oldest slot's offset for the new
				// one, and divides again.
				posAvg *= maxLen;
				posAvg -= posArray[iter];
				posAvg += cameraPos;
				posAvg /= maxLen;
				posArray[iter] = cameraPos;

			}

			else{
				// While filling, keeps a running mean over iter+1 samples, e.g. a mean of 2 over 2
				// samples plus a new 5 gives (4+5)/3 = 3.
				posAvg *= iter;
				posAvg += cameraPos;
				posArray[iter] = cameraPos;
				posAvg /= iter + 1;
			}

			if(iter == maxLen -1) maxed = true;
		
			iter ++;
			iter %= maxLen;

			transform.position = posAvg + pos;
			transform.LookAt(player.transform);
		}
	}
}
