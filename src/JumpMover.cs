/*
 * Moves the object up along its own up axis by Speed each frame while Jump is held, and again
 * while WiiAlbenix.myjump is set, so both together move it 2 × Speed.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class JumpMover : MonoBehaviour
{
	public float Speed;
	public Vector3 rotation;
	public bool moveable;
	public string nr;
	public JumpMover ()
	{
		Speed = 0.5f;
		rotation = Vector3.zero;
		moveable = true;
		nr = System.String.Empty;
	}
	
	public virtual void Update ()
	{
		if (Inputs.GetButton("Jump"))
		{
			// Steps are per frame, not scaled by deltaTime, so the rise rate follows the frame
			// rate.
			transform.Translate((Vector3.up * Speed), Space.Self);
		}
		else
		{
			transform.Translate((Vector3.up * 0), Space.Self);
		}
		if (WiiAlbenix.myjump)
		{
			transform.Translate((Vector3.up * Speed), Space.Self);
		}
	}
	
	public virtual void Main ()
	{
	}
}
