/*
 * Server-side receiver for remote controllers over Unity's legacy networking. StartServer must run
 * first, because it allocates the players, movement and checkJoysticks arrays that every other
 * method indexes. A connecting client gets a free player slot. It is then sent the control layout
 * and the overlay image. Its Joy, Gyro, ButtonPress and Slider RPCs update per-slot state or
 * forward messages to target. Game code reads that state through GetMotion and GetAxis. Gyro
 * values are checked before joystick values.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Input Manager/UNDER Control")]
public class Control : MonoBehaviour
{
	public bool activated;

	public bool checkGyro;

	public string xaxis;

	public string yaxis;

	public string zaxis;

	public Element[] gui;

	/// <summary>
	/// One gyro vector per player slot. Gyro writes it, and GetMotion and CheckGyro read it. It is
	/// allocated only in StartServer.
	/// </summary>
	private Vector3[] movement;

	public Component target;

	public Joystick[] joysticks;

	public string imageURL = string.Empty;

	public Texture2D overlay;

	public bool multiplayer;

	public int maxPlayers = 1;

	public string[] players;

	public NetworkPlayer destination;

	/// <summary>
	/// Joys objects in player-major order: joystick j of slot p sits at p * joysticks.Length + j.
	/// OnPlayerConnected appends them.
	/// </summary>
	private UnityScript.Lang.Array checkJoysticks;

	public GameObject playerCenter;

	private Texture2D lastImage;

	public virtual void StartServer()
	{
		enabled = true;
		UnityEngine.Network.InitializeServer(maxPlayers, 25000, UnityEngine.Network.HavePublicAddress());
		players = new string[maxPlayers];
		movement = new Vector3[maxPlayers];
		checkJoysticks = new UnityScript.Lang.Array();
		int i;
		for (i = 0; i < players.Length; i++)
		{
			players[i] = string.Empty;
		}
	}

	public virtual void StopServer()
	{
		UnityEngine.Network.Disconnect();
		enabled = false;
	}

	public virtual void FixedUpdate()
	{
		// Polled every physics step. GetMotion reports zero motion while no client is connected.
		if (UnityEngine.Network.connections.Length > 0)
		{
			activated = true;
		}
		else
		{
			activated = false;
		}
	}

	[UnityEngine.RPC]
	public virtual void Joy(string nam, float x, float y, NetworkMessageInfo info)
	{
		int i = 0;
		Joys joys;
		// In single-player mode Joys names carry no suffix, so the first entry whose name equals
		// nam is updated.
		if (!multiplayer)
		{
			for (i = 0; i < checkJoysticks.length; i++)
			{
				joys = (Joys)checkJoysticks[i];
				if (joys.name == nam)
				{
					joys.Set(x, y);
					break;
				}
			}
		}
		else
		{
			// The sender's slot selects its block of Joys, and names carry the slot number. For
			// example, "Stick" from slot 2 matches the entry renamed "Stick2".
			int player = GetID(info.sender.ToString());
			for (i = 0; i < joysticks.Length; i++)
			{
				joys = (Joys)checkJoysticks[player * joysticks.Length + i];
				if (joys.name == (nam + player))
				{
					joys.Set(x, y);
					break;
				}
			}
		}
	}

	public virtual Vector3 GetMotion()
	{
		if (!activated)
		{
			// Clearing the stored vector keeps a stale gyro reading from surviving the last
			// disconnect.
			movement[0] = Vector3.zero;
		}
		return movement[0];
	}

	public virtual void OnPlayerDisconnected(NetworkPlayer player)
	{
		// Stays -1 if the address is in no slot, and that -1 is still broadcast.
		int playerNumber = -1;
		for (int i = 0; i < players.Length; i++)
		{
			if (players[i] == player.ToString())
			{
				players[i] = string.Empty;
				playerNumber = i;
				break;
			}
		}
		if (playerCenter)
		{
			playerCenter.BroadcastMessage("PlayerDisconnected", playerNumber, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnPlayerConnected(NetworkPlayer player)
	{
		target.SendMessage("ClearMe");
		EnableGyro(checkGyro);
		int index = -1;
		int j = 0;
		// Takes the first empty slot. If all maxPlayers slots are full, index stays -1 and the
		// player is not recorded.
		for (; j < players.Length; j++)
		{
			if (players[j] == string.Empty)
			{
				index = j;
				break;
			}
		}
		if (index != -1)
		{
			players[index] = player.ToString();
		}
		// The client receives the layout as '$'-terminated records built by PrintElements and
		// PrintJoysticks.
		GetComponent<NetworkView>().RPC("SetElements", player, PrintElements());
		GetComponent<NetworkView>().RPC("SetJoysticks", player, PrintJoysticks());
		// Grows the list only when it lacks a block for this slot, so a reconnect into a used slot
		// reuses its Joys. For example, 2 joysticks and index 1 need 4 entries.
		if (checkJoysticks.length < joysticks.Length * (index + 1))
		{
			for (j = 0; j < joysticks.Length; j++)
			{
				checkJoysticks.Push(new Joys(joysticks[j]));
				// Appending the slot to name, horizontal and vertical lets Joy and GetAxis(nam,
				// player) find nam + player.
				if (multiplayer)
				{
					((Joys)checkJoysticks[checkJoysticks.length - 1]).name += string.Empty + index;
					((Joys)checkJoysticks[checkJoysticks.length - 1]).horizontal += string.Empty + index;
					((Joys)checkJoysticks[checkJoysticks.length - 1]).vertical += string.Empty + index;
				}
			}
		}
		// destination must be set before SendImage, because the image RPCs are addressed to it.
		SetDestination(player);
		SendImage(overlay);
		if (playerCenter)
		{
			playerCenter.BroadcastMessage("PlayerConnected", index, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual int Connections()
	{
		return UnityEngine.Network.connections.Length;
	}

	public virtual string PrintElements()
	{
		string text = string.Empty;
		for (int i = 0; i < gui.Length; i++)
		{
			text += gui[i].Print() + "$";
			Debug.Log(gui[i].Print());
		}
		return text;
	}

	public virtual string PrintJoysticks()
	{
		string text = string.Empty;
		for (int i = 0; i < joysticks.Length; i++)
		{
			text += joysticks[i].Print("Joy" + i) + "$";
		}
		return text;
	}

	public virtual int GetID(string player)
	{
		for (int i = 0; i < players.Length; i++)
		{
			if (players[i] == player)
			{
				return i;
			}
		}
		// An address found in no slot maps to slot 0.
		return 0;
	}

	public virtual void SetTarget(Component tar)
	{
		target = tar;
	}

	public virtual void SendImage(Texture2D image)
	{
		if (image != null)
		{
			// The PNG-plus-base64 encoding is cached and redone only when a different texture is
			// passed.
			if (lastImage != image)
			{
				byte[] bytes = image.EncodeToPNG();
				imageURL = System.Convert.ToBase64String(bytes);
				lastImage = image;
			}
			string data = imageURL;
			// The chunk count is length / 4095 + 1. For example, 10000 characters give 3 chunks of
			// 4095, 4095 and 1810. An exact multiple of 4095 ends with an empty chunk.
			GetComponent<NetworkView>().RPC("SetImage", destination, imageURL.Length / 4095 + 1, image.width, image.height);
			for (int i = 0; i < imageURL.Length / 4095 + 1; i++)
			{
				if (data.Length >= 4095)
				{
					GetComponent<NetworkView>().RPC("SetImageData", destination, i, data.Substring(0, 4095));
					data = data.Substring(4095, data.Length - 4095);
					continue;
				}
				GetComponent<NetworkView>().RPC("SetImageData", destination, i, data.Substring(0, data.Length));
				break;
			}
		}
	}

	[UnityEngine.RPC]
	public virtual void Gyro(Vector3 pos, NetworkMessageInfo info)
	{
		if (!multiplayer)
		{
			movement[0] = pos;
		}
		else
		{
			movement[GetID(info.sender.ToString())] = pos;
		}
	}

	public virtual void SetDestination(NetworkPlayer dest)
	{
		destination = dest;
	}

	public virtual void SetDestination(int dest)
	{
		destination = (NetworkPlayer)GetPlayer(dest);
	}

	[Boo.Lang.DuckTyped]
	public virtual object GetPlayer(object nr)
	{
		// Matches connection addresses against the string in slot nr, scanning no further than the
		// shorter of the two arrays. Returns null when nothing matches.
		for (int i = 0; i < players.Length && i < UnityEngine.Network.connections.Length; i++)
		{
			if (UnityEngine.Network.connections[i].ToString() == players[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(nr)])
			{
				return UnityEngine.Network.connections[i];
			}
		}
		return null;
	}

	[UnityEngine.RPC]
	public virtual void SetColor(int r, int g, int b)
	{
		// Forwards the same call to the destination client.
		GetComponent<NetworkView>().RPC("SetColor", destination, r, g, b);
	}

	[UnityEngine.RPC]
	public virtual void SendInfo(int x, int y, int width, int height, string message, float timer)
	{
		GetComponent<NetworkView>().RPC("SendInfo", destination, x, y, width, height, message, timer);
	}

	/// <summary>
	/// Empty receivers for RPC names that this component sends to clients.
	/// </summary>
	[UnityEngine.RPC]
	public virtual void AllocateID(NetworkViewID nr)
	{
	}

	[UnityEngine.RPC]
	public virtual void SetElements(string elements)
	{
	}

	[UnityEngine.RPC]
	public virtual void SetJoysticks(string elements)
	{
	}

	[UnityEngine.RPC]
	public virtual void SetImage(int length, int width, int height)
	{
	}

	[UnityEngine.RPC]
	public virtual void SetImageData(int nr, string data)
	{
	}

	[UnityEngine.RPC]
	public virtual void ButtonPress(string nam, int down, NetworkMessageInfo info)
	{
		if (target != null)
		{
			if (down == 1)
			{
				// In multiplayer the sender's slot is appended to the button name, so "Fire" from
				// slot 1 arrives as "Fire1".
				target.SendMessage("Pressed", nam + (!multiplayer ? string.Empty : string.Empty + GetID(info.sender.ToString())));
			}
			else
			{
				target.SendMessage("Released", nam + (!multiplayer ? string.Empty : string.Empty + GetID(info.sender.ToString())));
			}
		}
	}

	[UnityEngine.RPC]
	public virtual void Slider(string nam, float value)
	{
		if (target != null)
		{
			// The slider's name is used as the message name sent to target, carrying the value.
			target.SendMessage(nam, value);
		}
	}

	[UnityEngine.RPC]
	public virtual void EnableGyro(bool value)
	{
		// Sent to every other peer, not only destination.
		GetComponent<NetworkView>().RPC("EnableGyro", RPCMode.Others, value);
	}

	public virtual float GetAxis(string nam)
	{
		// Gyro axes take priority. A result of -2 means nam matched no configured axis, and
		// joysticks are tried next.
		if (checkGyro)
		{
			float gyroValue = CheckGyro(nam);
			if (gyroValue != -2f)
			{
				return gyroValue;
			}
		}
		// The first nonzero joystick reading wins. If every reading is zero, the result is 0.
		foreach (Joys checkJoystick in checkJoysticks)
		{
			float joystickValue = checkJoystick.Check(nam);
			if (joystickValue != 0f)
			{
				return joystickValue;
			}
		}
		return 0f;
	}

	public virtual float GetAxis(string nam, int player)
	{
		if (checkGyro)
		{
			float gyroValue = CheckGyro(nam, player);
			if (gyroValue != -2f)
			{
				return gyroValue;
			}
		}
		for (int i = 0; i < joysticks.Length; i++)
		{
			// Reads only this player's block of Joys, querying with the slot-suffixed name.
			float joystickValue = ((Joys)checkJoysticks[player * joysticks.Length + i]).Check(nam + player);
			if (joystickValue != 0f)
			{
				return joystickValue;
			}
		}
		return 0f;
	}

	public virtual float CheckGyro(string nam)
	{
		float result;
		if (!multiplayer)
		{
			result = ((!(nam == xaxis)) ? ((!(nam == yaxis)) ? ((!(nam == zaxis)) ? (-2f) : movement[0].z) : movement[0].y) : movement[0].x);
		}
		else
		{
			// The last character of nam is taken as the slot, so only slots 0–9 are expressible.
			// For example, "Tilt3" checks "Tilt" against the axes of slot 3.
			int player = UnityScript.Lang.UnityBuiltins.parseInt(nam.Substring(nam.Length - 1, 1));
			string baseName = nam.Substring(0, nam.Length - 1);
			result = ((!(baseName == xaxis)) ? ((!(baseName == yaxis)) ? ((!(baseName == zaxis)) ? (-2f) : movement[player].z) : movement[player].y) : movement[player].x);
		}
		return result;
	}

	public virtual float CheckGyro(string nam, int player)
	{
		float result;
		// Unlike the one-argument overload, nam is compared unsuffixed and the slot comes from
		// player.
		if (!(nam == xaxis))
		{
			result = ((!(nam == yaxis)) ? ((!(nam == zaxis)) ? (-2f) : movement[player].z) : movement[player].y);
		}
		else
		{
			result = movement[player].x;
		}
		return result;
	}
}
