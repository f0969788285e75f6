using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The input manager's front: keyboard and mouse from its set-up, and the phones through the
/// Control beside it, which sends this its button messages.
/// </summary>
[Serializable]
public class Inputs : MonoBehaviour
{
	public InputData[] buttons = new InputData[0];
	public Axis[] axes = new Axis[0];
	public MouseAxis[] mouseAxes = new MouseAxis[0];
	public static Control control;
	private static Inputs current;
	private HashSet<string> down = new HashSet<string>();

	public virtual void Awake ()
	{
		current = this;
		control = GetComponent<Control>();
		control.SetTarget(this);
	}

	public virtual void Start ()
	{
		control.StartServer();
	}

	/// <summary>
	/// The first non-zero of the keyboard axis, the mouse axis and, while a phone is connected,
	/// the phone's axis of that name.
	/// </summary>
	public static float GetAxis (string name)
	{
		foreach (Axis axis in current.axes)
		{
			if (axis.name == name && Input.GetKey((KeyCode)axis.positive) != Input.GetKey((KeyCode)axis.negative))
			{
				return Input.GetKey((KeyCode)axis.positive) ? 1 : -1;
			}
		}
		foreach (MouseAxis axis in current.mouseAxes)
		{
			float value = axis.name == name ? axis.Get() : 0;
			if (value != 0)
			{
				return value;
			}
		}
		return control.activated ? control.GetAxis(name) : 0;
	}

	public static float GetAxis (string name, int player)
	{
		return control.activated ? control.GetAxis(name, player) : 0;
	}

	public static bool GetButton (string name)
	{
		foreach (InputData button in current.buttons)
		{
			if (button.name == name && (Input.GetKey(button.primarykeycode) || Input.GetKey(button.secondarykeycode) || Input.GetKey(button.tertiarykeycode)))
			{
				return true;
			}
		}
		return current.down.Contains(name);
	}

	/// <summary>
	/// Control adds the player's number to a multiplayer phone's button names.
	/// </summary>
	public static bool GetButton (string name, int player)
	{
		return GetButton(name + player);
	}

	public virtual void Pressed (string name)
	{
		down.Add(name);
	}

	public virtual void Released (string name)
	{
		down.Remove(name);
	}

	public virtual void ClearMe ()
	{
		down.Clear();
	}

	/// <summary>
	/// What the phone app connects to: this machine's address, where the server listens on 25000.
	/// </summary>
	public static string ConnectionCode ()
	{
		return UnityEngine.Network.player.ipAddress;
	}
}
