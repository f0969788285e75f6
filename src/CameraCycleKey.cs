/*
 * Cycles through seven cameras the same way CameraCycleButton does, but on the "c" key, which
 * GetKeyDown reports only in the frame it is pressed, so each press gives at most one step. Start
 * turns on camera1 only. A press also counts only after Time.time passes dernierChangement plus
 * intervalDeChangement, where dernierChangement is the whole second of the last change. The step
 * turns on the camera numbered cameraEnService and turns off the other six.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class CameraCycleKey : MonoBehaviour
{
	public Camera camera1;
	public Camera camera2;
	public Camera camera3;
	public Camera camera4;
	public Camera camera5;
	public Camera camera6;
	public Camera camera7;
	public int cameraEnService;
	public int dernierChangement;
	public int intervalDeChangement;
	public CameraCycleKey ()
	{
		cameraEnService = 1;
		// With both at 1, presses before Time.time exceeds 2 are ignored.
		dernierChangement = 1;
		intervalDeChangement = 1;
	}
	
	public virtual void Start ()
	{
		camera1.enabled = true;
		camera2.enabled = false;
		camera3.enabled = false;
		camera4.enabled = false;
		camera5.enabled = false;
		camera6.enabled = false;
		camera7.enabled = false;
		cameraEnService = 1;
		Debug.Log(("caméra en service : " + cameraEnService));
	}
	
	public virtual void Update ()
	{
		if (Input.GetKeyDown("c"))
		{
			// Because time is stored as an int, a change at 5.9 s stores 5, so with interval 1 a
			// press just after 6 s is accepted.
			if (Time.time > (dernierChangement + intervalDeChangement))
			{
				dernierChangement = (int)Time.time;
				// 1..6 go to 2..7 and 7 wraps to 1; any positive stored value lands in range.
				cameraEnService = 1 + cameraEnService % 7;
				if (cameraEnService == 1)
				{
					camera1.enabled = true;
					camera2.enabled = false;
					camera3.enabled = false;
					camera4.enabled = false;
					camera5.enabled = false;
					camera6.enabled = false;
					camera7.enabled = false;
				}
				else if (cameraEnService == 2)
				{
					camera1.enabled = false;
					camera2.enabled = true;
					camera3.enabled = false;
					camera4.enabled = false;
					camera5.enabled = false;
					camera6.enabled = false;
					camera7.enabled = false;
				}
				else if (cameraEnService == 3)
				{
					camera1.enabled = false;
					camera2.enabled = false;
					camera3.enabled = true;
					camera4.enabled = false;
					camera5.enabled = false;
					camera6.enabled = false;
					camera7.enabled = false;
				}
				else if (cameraEnService == 4)
				{
					camera1.enabled = false;
					camera2.enabled = false;
					camera3.enabled = false;
					camera4.enabled = true;
					camera5.enabled = false;
					camera6.enabled = false;
					camera7.enabled = false;
				}
				else if (cameraEnService == 5)
				{
					camera1.enabled = false;
					camera2.enabled = false;
					camera3.enabled = false;
					camera4.enabled = false;
					camera5.enabled = true;
					camera6.enabled = false;
					camera7.enabled = false;
				}
				else if (cameraEnService == 6)
				{
					camera1.enabled = false;
					camera2.enabled = false;
					camera3.enabled = false;
					camera4.enabled = false;
					camera5.enabled = false;
					camera6.enabled = true;
					camera7.enabled = false;
				}
				else if (cameraEnService == 7)
				{
					camera1.enabled = false;
					camera2.enabled = false;
					camera3.enabled = false;
					camera4.enabled = false;
					camera5.enabled = false;
					camera6.enabled = false;
					camera7.enabled = true;
				}
				else
				{
					// Only a negative prior value gets here, e.g. -1 gives 0, and no camera
					// changes.
					Debug.Log("au-delà de 7 !");
				}
				Debug.Log(("caméra en service : " + cameraEnService));
			}
		}
	}
	
	public virtual void Main ()
	{
	}
}
