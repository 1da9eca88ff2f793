/*
 * Gives a player object four item slots, two for weapons and two for power-ups, shown as on-screen
 * buttons. Entering a tagged pickup trigger draws a random item index into the first free slot of
 * that kind and deactivates the pickup's MysticGlyph. Clicking a filled button sends the stored
 * index to executeItem, which spawns a projectile, mine or field, or boosts speed, and then frees
 * the slot. Start must run first, because every handler indexes into the name and sound tables it
 * fills. Collisions with players and with layer-9 objects play random clips from that sound table.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class controls : MonoBehaviour
{
	/// <summary>
	/// Skin applied to all four item buttons in OnGUI.
	/// </summary>
	public GUISkin itemButton;

	/// <summary>
	/// Holds a boxed item index from 0 to 2. It is only meaningful while weapon1Label is non-empty,
	/// because the label, not this field, marks the slot as occupied.
	/// </summary>
	public object weapon1;

	public object weapon2;

	/// <summary>
	/// Holds a boxed item index of 3 or 4 while powerUp1Label is non-empty.
	/// </summary>
	public object powerUp1;

	public object powerUp2;

	/// <summary>
	/// Scratch value holding the last random item index, overwritten on every pickup.
	/// </summary>
	public int Itemnum;

	/// <summary>
	/// Index into soundArray of the last clip chosen, overwritten by every sound this class plays.
	/// </summary>
	public int Soundnum;

	public Rigidbody rb;

	public GameObject fireball;

	public GameObject mine;

	public GameObject slingshot;

	public GameObject aoe;

	/// <summary>
	/// Multiplier Boost applies to the current velocity: 1 leaves speed unchanged and values below
	/// 1 slow the player down.
	/// </summary>
	public float boostAmount;

	/// <summary>
	/// Item names are indexed by the same codes executeItem dispatches on: 0 to 2 are weapons and 3
	/// to 4 are power-ups.
	/// </summary>
	public string[] itemArray;

	/// <summary>
	/// Handlers pick clips from fixed index ranges, so reordering the loads in Start changes which
	/// sounds each event plays.
	/// </summary>
	public AudioClip[] soundArray;

	/// <summary>
	/// Each label doubles as its slot's occupancy flag, where an empty string means the slot is
	/// free.
	/// </summary>
	public string weapon1Label;

	public string weapon2Label;

	public string powerUp1Label;

	public string powerUp2Label;

	/// <summary>
	/// Only sizes the arrays; Start fills them. The empty labels start all four slots free.
	/// </summary>
	public controls()
	{
		itemArray = new string[5];
		soundArray = new AudioClip[61];
		weapon1Label = string.Empty;
		weapon2Label = string.Empty;
		powerUp1Label = string.Empty;
		powerUp2Label = string.Empty;
	}

	public virtual void Start()
	{
		// Only Boost uses rb; the spawn methods fetch the Rigidbody again themselves.
		rb = (Rigidbody)GetComponent(typeof(Rigidbody));
		// Each index here is the item code stored in the slots and matched by executeItem, so the
		// order must stay in step with it.
		itemArray[0] = "Fireball";
		itemArray[1] = "Mine";
		itemArray[2] = "Slingshot";
		itemArray[3] = "Energy Field";
		itemArray[4] = "Boost";
		// Consecutive entries form the ranges the handlers draw from: 0–3 field, 9–12 fireball,
		// 13–15 pickup, 18–22 mine, 23–27 boost, 29–32 slingshot, 37–42 player hit, 43–45 layer-9
		// hit.
		soundArray[0] = (AudioClip)Resources.Load("Sounds/AOE1", typeof(AudioClip));
		soundArray[1] = (AudioClip)Resources.Load("Sounds/AOE2", typeof(AudioClip));
		soundArray[2] = (AudioClip)Resources.Load("Sounds/AOE3", typeof(AudioClip));
		soundArray[3] = (AudioClip)Resources.Load("Sounds/AOE4", typeof(AudioClip));
		soundArray[4] = (AudioClip)Resources.Load("Sounds/Button1", typeof(AudioClip));
		soundArray[5] = (AudioClip)Resources.Load("Sounds/Button2", typeof(AudioClip));
		soundArray[6] = (AudioClip)Resources.Load("Sounds/Button3", typeof(AudioClip));
		soundArray[7] = (AudioClip)Resources.Load("Sounds/Button4", typeof(AudioClip));
		soundArray[8] = (AudioClip)Resources.Load("Sounds/Button5", typeof(AudioClip));
		soundArray[9] = (AudioClip)Resources.Load("Sounds/Fball1", typeof(AudioClip));
		soundArray[10] = (AudioClip)Resources.Load("Sounds/Fball2", typeof(AudioClip));
		soundArray[11] = (AudioClip)Resources.Load("Sounds/Fball3", typeof(AudioClip));
		soundArray[12] = (AudioClip)Resources.Load("Sounds/Fball4", typeof(AudioClip));
		soundArray[13] = (AudioClip)Resources.Load("Sounds/GET1", typeof(AudioClip));
		soundArray[14] = (AudioClip)Resources.Load("Sounds/GET2", typeof(AudioClip));
		soundArray[15] = (AudioClip)Resources.Load("Sounds/GET3", typeof(AudioClip));
		soundArray[16] = (AudioClip)Resources.Load("Sounds/GO", typeof(AudioClip));
		soundArray[17] = (AudioClip)Resources.Load("Sounds/CyteRa", typeof(AudioClip));
		soundArray[18] = (AudioClip)Resources.Load("Sounds/Mine1", typeof(AudioClip));
		soundArray[19] = (AudioClip)Resources.Load("Sounds/Mine2", typeof(AudioClip));
		soundArray[20] = (AudioClip)Resources.Load("Sounds/Mine3", typeof(AudioClip));
		soundArray[21] = (AudioClip)Resources.Load("Sounds/Mine4", typeof(AudioClip));
		soundArray[22] = (AudioClip)Resources.Load("Sounds/Mine5", typeof(AudioClip));
		soundArray[23] = (AudioClip)Resources.Load("Sounds/Nyoom1", typeof(AudioClip));
		soundArray[24] = (AudioClip)Resources.Load("Sounds/Nyoom2", typeof(AudioClip));
		soundArray[25] = (AudioClip)Resources.Load("Sounds/Nyoom3", typeof(AudioClip));
		soundArray[26] = (AudioClip)Resources.Load("Sounds/Nyoom4", typeof(AudioClip));
		soundArray[27] = (AudioClip)Resources.Load("Sounds/Nyoom5", typeof(AudioClip));
		soundArray[28] = (AudioClip)Resources.Load("Sounds/On Win", typeof(AudioClip));
		soundArray[29] = (AudioClip)Resources.Load("Sounds/Sling1", typeof(AudioClip));
		soundArray[30] = (AudioClip)Resources.Load("Sounds/Sling2", typeof(AudioClip));
		soundArray[31] = (AudioClip)Resources.Load("Sounds/Sling3", typeof(AudioClip));
		soundArray[32] = (AudioClip)Resources.Load("Sounds/Sling4", typeof(AudioClip));
		soundArray[33] = (AudioClip)Resources.Load("Sounds/SLINGcol1", typeof(AudioClip));
		soundArray[34] = (AudioClip)Resources.Load("Sounds/SLINGcol2", typeof(AudioClip));
		soundArray[35] = (AudioClip)Resources.Load("Sounds/SLINGcol3", typeof(AudioClip));
		soundArray[36] = (AudioClip)Resources.Load("Sounds/SLINGcol4", typeof(AudioClip));
		soundArray[37] = (AudioClip)Resources.Load("Sounds/SScol1", typeof(AudioClip));
		soundArray[38] = (AudioClip)Resources.Load("Sounds/SScol2", typeof(AudioClip));
		soundArray[39] = (AudioClip)Resources.Load("Sounds/SScol3", typeof(AudioClip));
		soundArray[40] = (AudioClip)Resources.Load("Sounds/SScol4", typeof(AudioClip));
		soundArray[41] = (AudioClip)Resources.Load("Sounds/SScol5", typeof(AudioClip));
		soundArray[42] = (AudioClip)Resources.Load("Sounds/SScol6", typeof(AudioClip));
		soundArray[43] = (AudioClip)Resources.Load("Sounds/SWcol1", typeof(AudioClip));
		soundArray[44] = (AudioClip)Resources.Load("Sounds/SWcol2", typeof(AudioClip));
		soundArray[45] = (AudioClip)Resources.Load("Sounds/SWcol3", typeof(AudioClip));
		soundArray[46] = (AudioClip)Resources.Load("Sounds/Switch1", typeof(AudioClip));
		soundArray[47] = (AudioClip)Resources.Load("Sounds/Switch2", typeof(AudioClip));
		soundArray[48] = (AudioClip)Resources.Load("Sounds/Switch3", typeof(AudioClip));
		soundArray[49] = (AudioClip)Resources.Load("Sounds/WEPcol1", typeof(AudioClip));
		soundArray[50] = (AudioClip)Resources.Load("Sounds/WEPcol2", typeof(AudioClip));
		soundArray[51] = (AudioClip)Resources.Load("Sounds/WEPcol3", typeof(AudioClip));
		soundArray[52] = (AudioClip)Resources.Load("Sounds/WEPcol4", typeof(AudioClip));
		soundArray[53] = (AudioClip)Resources.Load("Sounds/WEPcol5", typeof(AudioClip));
		soundArray[54] = (AudioClip)Resources.Load("Sounds/WEPcol6", typeof(AudioClip));
		soundArray[55] = (AudioClip)Resources.Load("Sounds/WEPcol7", typeof(AudioClip));
		soundArray[56] = (AudioClip)Resources.Load("Sounds/WEPcol8", typeof(AudioClip));
		soundArray[57] = (AudioClip)Resources.Load("Sounds/WIN1", typeof(AudioClip));
		soundArray[58] = (AudioClip)Resources.Load("Sounds/WIN2", typeof(AudioClip));
		soundArray[59] = (AudioClip)Resources.Load("Sounds/Technu", typeof(AudioClip));
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Player")
		{
			// Integer Random.Range excludes the upper bound, so this picks an index from 37 to 42.
			Soundnum = UnityEngine.Random.Range(37, 43);
			AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
		}
		if (col.gameObject.tag == "Untagged")
		{
			// Layer 9 is the same layer the accelerate raycasts are masked to.
			if (col.gameObject.layer == 9)
			{
				Soundnum = UnityEngine.Random.Range(43, 46);
				AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "weaponPickUp")
		{
			// A range of 0 to 3 yields 0, 1 or 2, which are weapon codes only.
			Itemnum = UnityEngine.Random.Range(0, 3);
			Soundnum = UnityEngine.Random.Range(13, 16);
			AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
			// Fills weapon1 before weapon2. When both are full the drawn item is dropped, but the
			// sound still plays and the pickup is still deactivated.
			if (weapon1Label == string.Empty)
			{
				weapon1Label = itemArray[Itemnum];
				weapon1 = Itemnum;
			}
			else if (weapon2Label == string.Empty)
			{
				weapon2Label = itemArray[Itemnum];
				weapon2 = Itemnum;
			}
			((MysticGlyph)col.gameObject.GetComponent(typeof(MysticGlyph))).Deactivate();
		}
		if (col.gameObject.tag == "powerup")
		{
			Soundnum = UnityEngine.Random.Range(13, 16);
			AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
			// A range of 3 to 5 yields 3 or 4, the energy field or boost.
			Itemnum = UnityEngine.Random.Range(3, 5);
			if (powerUp1Label == string.Empty)
			{
				powerUp1Label = itemArray[Itemnum];
				powerUp1 = Itemnum;
			}
			else if (powerUp2Label == string.Empty)
			{
				powerUp2Label = itemArray[Itemnum];
				powerUp2 = Itemnum;
			}
			((MysticGlyph)col.gameObject.GetComponent(typeof(MysticGlyph))).Deactivate();
		}
	}

	/// <summary>
	/// Each button is 128 by 64 pixels. Weapons sit 64 px from the left edge and power-ups end 64
	/// px from the right, with rows starting 256 and 128 px above the bottom.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.skin = itemButton;
		if (GUI.Button(new Rect(64f, Screen.height - 256, 128f, 64f), weapon1Label))
		{
			// Clicking an empty slot does nothing, so only a stored item is dispatched.
			if (weapon1Label != string.Empty)
			{
				// The item fires once before the slot is cleared, which frees it for the next
				// pickup.
				executeItem(weapon1);
				weapon1Label = string.Empty;
			}
		}
		if (GUI.Button(new Rect(64f, Screen.height - 128, 128f, 64f), weapon2Label))
		{
			if (weapon2Label != string.Empty)
			{
				executeItem(weapon2);
				weapon2Label = string.Empty;
			}
		}
		if (GUI.Button(new Rect(Screen.width - 192, Screen.height - 256, 128f, 64f), powerUp1Label))
		{
			if (powerUp1Label != string.Empty)
			{
				executeItem(powerUp1);
				powerUp1Label = string.Empty;
			}
		}
		// Same logic as the buttons above, written with early returns; as this is the last button,
		// returning skips nothing else.
		if (!GUI.Button(new Rect(Screen.width - 192, Screen.height - 128, 128f, 64f), powerUp2Label))
		{
			return;
		}
		if (!(powerUp2Label != string.Empty))
		{
			return;
		}
		executeItem(powerUp2);
		powerUp2Label = string.Empty;
	}

	/// <summary>
	/// Compares the boxed item to 0 through 4 by value using Boo runtime equality; any other value
	/// has no effect.
	/// </summary>
	public virtual void executeItem(object item)
	{
		if (RuntimeServices.EqualityOperator(item, 0))
		{
			Fireball();
		}
		else if (RuntimeServices.EqualityOperator(item, 1))
		{
			Mine();
		}
		else if (RuntimeServices.EqualityOperator(item, 2))
		{
			Slingshot();
		}
		else if (RuntimeServices.EqualityOperator(item, 3))
		{
			AOE();
		}
		else if (RuntimeServices.EqualityOperator(item, 4))
		{
			Boost();
		}
	}

	/// <summary>
	/// Spawns the projectile six units ahead, with the shooter's velocity plus one unit along its
	/// forward and the shooter's rotation. It then hands the seek component this object as its
	/// player.
	/// </summary>
	public virtual void Fireball()
	{
		Soundnum = UnityEngine.Random.Range(9, 13);
		AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
		Vector3 position = gameObject.transform.position + gameObject.transform.forward * 6f;
		GameObject projectile = (GameObject)UnityEngine.Object.Instantiate(fireball, position, Quaternion.identity);
		((Rigidbody)projectile.GetComponent(typeof(Rigidbody))).velocity = ((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))).velocity + ((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))).transform.forward;
		((Rigidbody)projectile.GetComponent(typeof(Rigidbody))).rotation = ((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))).rotation;
		((seek)projectile.GetComponent(typeof(seek))).player = gameObject;
	}

	public virtual void Mine()
	{
		Soundnum = UnityEngine.Random.Range(18, 23);
		AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
		// Drops the mine four units behind with default rotation and no velocity set.
		Vector3 position = gameObject.transform.position - gameObject.transform.forward * 4f;
		UnityEngine.Object.Instantiate(mine, position, Quaternion.identity);
	}

	/// <summary>
	/// Launches the same way as Fireball, but registers the shooter through
	/// switchOnCollide.setShooter.
	/// </summary>
	public virtual void Slingshot()
	{
		Soundnum = UnityEngine.Random.Range(29, 33);
		AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
		Vector3 position = gameObject.transform.position + gameObject.transform.forward * 6f;
		GameObject projectile = (GameObject)UnityEngine.Object.Instantiate(slingshot, position, Quaternion.identity);
		((Rigidbody)projectile.GetComponent(typeof(Rigidbody))).velocity = ((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))).velocity + ((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))).transform.forward;
		((Rigidbody)projectile.GetComponent(typeof(Rigidbody))).rotation = ((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))).rotation;
		((switchOnCollide)projectile.GetComponent(typeof(switchOnCollide))).setShooter(gameObject);
	}

	/// <summary>
	/// Spawns the field at the player's own position and registers this object as its shooter.
	/// </summary>
	public virtual void AOE()
	{
		Soundnum = UnityEngine.Random.Range(0, 4);
		AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
		Vector3 position = gameObject.transform.position;
		GameObject field = (GameObject)UnityEngine.Object.Instantiate(aoe, position, Quaternion.identity);
		((AOEscript)field.GetComponent(typeof(AOEscript))).setShooter(gameObject);
	}

	public virtual void Boost()
	{
		Soundnum = UnityEngine.Random.Range(23, 28);
		AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
		// Scales the current velocity, so speed 50 with boostAmount 1.5 becomes 75.
		rb.velocity = rb.velocity * boostAmount;
	}
}
