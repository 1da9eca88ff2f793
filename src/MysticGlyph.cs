/*
 * Hides a pickup by disabling its collider and renderer, then Invoke brings both back after delay
 * seconds.
 */
using UnityEngine;

public class MysticGlyph : MonoBehaviour
{
    public float delay;
    public BoxCollider col;
    public MeshRenderer rend;

    public MysticGlyph() { }

    public void Deactivate()
    {
        col.enabled = false;
        rend.enabled = false;
        Invoke("Respawn", delay);
    }

	public void Respawn()
	{
		col.enabled = true;
		rend.enabled = true;
	}
}
