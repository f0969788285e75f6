/*
 * Fires a shell prefab forward from this transform when Fire is held or WiiAlbenix.myfire is set,
 * limited by ammo and by fireRate seconds between shots. ShotProyectile repeats the time check, so
 * if both inputs trigger in the same FixedUpdate, only the first shot happens because it moves
 * nextfire forward.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Shooter : MonoBehaviour
{
	public AudioClip shotsound;
	public GameObject shellPrefab;
	public int proyectilevelocity;
	public int ammo;
	public float fireRate;
	private float nextfire;
	public Shooter ()
	{
		fireRate = 1f;
	}
	
	public virtual void FixedUpdate ()
	{
		if (Inputs.GetButton("Fire"))
		{
			if (Time.time > nextfire)
			{
				if (ammo > 0)
				{
					ShotProyectile();
				}
			}
		}
		if (WiiAlbenix.myfire)
		{
			if (Time.time > nextfire)
			{
				if (ammo > 0)
				{
					ShotProyectile();
					// The flag is cleared only after a shot, so a request made during cooldown or
					// with no ammo stays pending.
					WiiAlbenix.myfire = false;
				}
			}
		}
	}
	
	public virtual void ShotProyectile ()
	{
		if (Time.time > nextfire)
		{
			GameObject cloneProjectile = ((GameObject)Instantiate(shellPrefab, transform.position, transform.rotation));
			((Rigidbody)cloneProjectile.GetComponentInChildren(typeof(Rigidbody))).velocity = transform.TransformDirection(new Vector3(0, 0, proyectilevelocity));
			ammo += -1;
			if (shotsound)
			{
				audio.PlayOneShot(shotsound);
			}
			// Each shell is removed 10 seconds after it is fired.
			Destroy(cloneProjectile, 10);
			nextfire = Time.time + fireRate;
		}
	}
	
	public virtual void Main ()
	{
	}
}
