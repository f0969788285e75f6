/*
 * Eases local Euler angles toward targets from the nr-suffixed axes: full horizontal input aims y
 * at 100 degrees, full vertical input aims x at -50, and released axes return both to 0.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class LookRotator : MonoBehaviour
{
	public Vector3 rotation;
	public bool moveable;
	public string nr;
	public LookRotator ()
	{
		rotation = Vector3.zero;
		moveable = true;
		nr = System.String.Empty;
	}
	
	public virtual void Update ()
	{
		if (moveable)
		{
			Vector2 move = new Vector2(Inputs.GetAxis("Horizontal" + nr), Inputs.GetAxis("Vertical" + nr));
			// Each frame closes deltaTime's share of the gap, e.g. 2 percent at 0.02 s.
			rotation.y = Mathf.Lerp((180 + rotation.y), (180 - (move.x * -100)), Time.deltaTime) - 180;
			rotation.x = Mathf.Lerp((180 + rotation.x), (180 - (move.y * 50)), Time.deltaTime) - 180;
			transform.localEulerAngles = rotation;
		}
	}
	
	public virtual void Main ()
	{
	}
}
