/*
 * Chase camera that waits for setPlayer, then keeps a smoothed position behind and above the
 * player and looks at it. LateUpdate averages the last maxLen desired offsets in a ring buffer,
 * which smooths turns. While the player's Move reports topside false, each render is flipped
 * vertically with inverted culling.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class followPlayer : MonoBehaviour
{
	public GameObject player;

	private Vector3 offset;

	private Vector3[] posArray;

	public int maxLen;

	private Vector3 posAvg;

	public bool havePlayer;

	private int iter;

	private bool maxed;

	public int height;

	public int distBehind;

	private Camera cam;

	private Move moveScript;

	public virtual void Start()
	{
		havePlayer = false;
		// maxLen must be positive before Start, because it sizes the buffer and iter wraps modulo
		// it.
		posArray = new Vector3[maxLen];
		cam = (Camera)GetComponent(typeof(Camera));
	}

	public virtual void setPlayer(object target)
	{
		Debug.Log("YO WE GOT A PLAYA OVER HERE BOOM BAM BABY");
		object value = target;
		if (!(target is GameObject))
		{
			value = RuntimeServices.Coerce(value, typeof(GameObject));
		}
		player = (GameObject)value;
		havePlayer = true;
		moveScript = (Move)player.GetComponent(typeof(Move));
		Vector3 behind = distBehind * player.transform.forward;
		Vector3 above = height * player.transform.up;
		posArray[iter] = behind + above;
		posAvg = posArray[iter];
		iter++;
		iter %= maxLen;
	}

	public virtual void OnPreCull()
	{
		if (!havePlayer)
		{
			return;
		}
		if (!moveScript.topside)
		{
			cam.ResetWorldToCameraMatrix();
			cam.ResetProjectionMatrix();
			// Flipping y mirrors the image and reverses triangle winding, which is why OnPreRender
			// inverts culling and OnPostRender restores it.
			cam.projectionMatrix *= Matrix4x4.Scale(new Vector3(1f, -1f, 1f));
		}
		else
		{
			cam.ResetWorldToCameraMatrix();
			cam.ResetProjectionMatrix();
			cam.projectionMatrix *= Matrix4x4.Scale(new Vector3(1f, 1f, 1f));
		}
	}

	public virtual void OnPreRender()
	{
		if (!(havePlayer && !moveScript.topside))
		{
			return;
		}
		GL.invertCulling = true;
	}

	public virtual void OnPostRender()
	{
		if (!havePlayer)
		{
			return;
		}
		GL.invertCulling = false;
	}

	public virtual void LateUpdate()
	{
		if (!havePlayer)
		{
			return;
		}
		Vector3 behind = distBehind * player.transform.forward;
		Vector3 above = height * player.transform.up;
		Vector3 relative = behind + above;
		offset = player.transform.position;
		if (maxed)
		{
			// With the buffer full, the average is turned back into a sum, the oldest entry at
			// iter is swapped for the new one, and it is re-averaged. For example, maxLen 4,
			// average 2, oldest 0 and new 4 give (8−0+4)/4 = 3.
			posAvg *= maxLen;
			posAvg -= posArray[iter];
			posAvg += relative;
			posAvg /= maxLen;
			posArray[iter] = relative;
		}
		else
		{
			// While the buffer is filling, iter entries have been averaged so far; adding the new
			// one means dividing by iter+1.
			posAvg *= iter;
			posAvg += relative;
			posArray[iter] = relative;
			posAvg /= iter + 1;
		}
		if (iter == maxLen - 1)
		{
			maxed = true;
		}
		iter++;
		iter %= maxLen;
		transform.position = posAvg + offset;
		transform.LookAt(player.transform);
	}
}
