/*
 * Sets the rigidbody's horizontal velocity to five times the nr-suffixed axes, keeping its own y
 * velocity so gravity still acts.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Block : MonoBehaviour
{
	public string nr;
	public Block ()
	{
		nr = System.String.Empty;
	}
	
	public virtual void Update ()
	{
		rigidbody.velocity = new Vector3(Inputs.GetAxis("Horizontal" + nr) * 5, rigidbody.velocity.y, Inputs.GetAxis("Vertical" + nr) * 5);
	}
	
	public virtual void Main ()
	{
	}
}
