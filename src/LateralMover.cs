/*
 * Slides the object along its local right axis by Speed times the nr-suffixed Lateral axis when
 * moveable, plus a fixed Speed step right or left each frame while WiiAlbenix.slowright or
 * slowleft is set.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class LateralMover : MonoBehaviour
{
	public float Speed;
	public Vector3 rotation;
	public bool moveable;
	public string nr;
	public LateralMover ()
	{
		Speed = 0.06f;
		rotation = Vector3.zero;
		moveable = true;
		nr = System.String.Empty;
	}
	
	public virtual void Update ()
	{
		if (moveable)
		{
			transform.Translate((Vector3.right * Inputs.GetAxis("Lateral" + nr)) * Speed, Space.Self);
		}
		if (WiiAlbenix.slowright)
		{
			// The WiiAlbenix steps ignore moveable, so they still move an object locked from axis
			// input.
			transform.Translate((((Vector3.right * 1) * Speed)), Space.Self);
		}
		else
		{
			WiiAlbenix.slowright = false;
		}
		if (WiiAlbenix.slowleft)
		{
			transform.Translate((((Vector3.left * 1) * Speed)), Space.Self);
		}
		else
		{
			WiiAlbenix.slowleft = false;
		}
	}
	
	public virtual void Main ()
	{
	}
}
