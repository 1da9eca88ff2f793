/*
 * On start, moves the object named Generated_Track, if it exists, to the world origin.
 */
using System;
using UnityEngine;

[Serializable]
public class buildLevel : MonoBehaviour
{
	public GameObject level;

	public virtual void Start()
	{
		level = GameObject.Find("Generated_Track");
		if (level)
		{
			level.transform.position = new Vector3(0f, 0f, 0f);
		}
	}
}
