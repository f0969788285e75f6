/*
 * While RotateHorizontal is positive the light pulses from 0 to 6 once per duration seconds,
 * peaking whenever Time.time is a multiple of duration; otherwise it stays off.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class HalfWavePulseDown : MonoBehaviour
{
	public float duration;
	public HalfWavePulseDown ()
	{
		duration = 1f;
	}
	
	public virtual void Update ()
	{
		if (!(Inputs.GetAxis("RotateHorizontal") <= 0))
		{
			float machineTime = Time.time;
			float theBeat = (machineTime / duration) * (2 * Mathf.PI);
			float morph = (Mathf.Cos(theBeat) * 0.5f) + 0.5f;
			light.intensity = morph * 6;
		}
		else
		{
			light.intensity = 0;
		}
	}
	
	public virtual void Main ()
	{
	}
}
