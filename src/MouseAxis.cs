/*
 * Reads the Unity input axis "Mouse " + direction, with an optional sign flip, and writes its
 * settings as an Axis record.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseAxis : Axis
{
	public string direction = string.Empty;

	public float sensitivity;

	public bool inverted;

	public MouseAxis()
	{
		sensitivity = 15f;
		classname = "MouseAxis";
	}

	public virtual float Get()
	{
		return Input.GetAxis("Mouse " + direction) * ((!inverted) ? 1 : (-1));
	}

	public override string Print()
	{
		// This rewrites direction in place, so later Get calls read "Mouse ScrollWheel". inverted
		// is written as 1 when set and -1 otherwise.
		if (direction == "Z")
		{
			direction = "ScrollWheel";
		}
		return name + ";" + direction + ";" + sensitivity + ";" + ((!inverted) ? (-1) : 1);
	}
}
