/*
 * Describes an input binding with a name, two string labels and three KeyCodes, and writes it as
 * one semicolon-separated record. Unset bindings hold KeyCode.None, with its name as the labels.
 */
using System;
using UnityEngine;

[Serializable]
public class InputData
{
	public string name = string.Empty;

	public string primary = string.Empty;

	public KeyCode primarykeycode;

	public string secondary = string.Empty;

	public KeyCode secondarykeycode;

	public KeyCode tertiarykeycode;

	public InputData()
	{
		name = string.Empty;
		primary = string.Empty + KeyCode.None;
		secondary = string.Empty + KeyCode.None;
		primarykeycode = KeyCode.None;
		secondarykeycode = KeyCode.None;
		tertiarykeycode = KeyCode.None;
	}

	public virtual string Print()
	{
		// Key codes are written as integers. Field order is name, primary, its code, secondary,
		// its code, then the tertiary code.
		return name + ";" + primary + ";" + UnityScript.Lang.UnityBuiltins.parseInt((int)primarykeycode) + ";" + secondary + ";" + UnityScript.Lang.UnityBuiltins.parseInt((int)secondarykeycode) + ";" + UnityScript.Lang.UnityBuiltins.parseInt((int)tertiarykeycode);
	}
}
