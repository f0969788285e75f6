/*
 * Runs a pit game in which a ball drops through stacked layers. Start doubles gravity, builds the
 * layer at height 0 and spawns a ball. Make builds a layer under a tilter copy: a pit cube at a
 * random spot plus four cube walls around it, all parented to that copy. Next is a coroutine that
 * scores a cleared layer, builds the next one 15 units lower and respawns the ball after two
 * seconds. Update eases this object to 8 above the current layer, respawns a ball fallen 30 below
 * it, and counts down the multiplier window that OnGUI draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class BlockPit : MonoBehaviour
{
	public GameObject cube;
	public GameObject pit;
	public GameObject tilter;
	public GameObject ball;
	public float max;
	private int pos;
	private Transform player;
	private GameObject destroy;
	private int score;
	private int lives;
	private int multiplier;
	private float tick;
	public GUIStyle scoreStyle;
	public GUIStyle multiplierStyle;
	public Texture2D codeImage;
	public BlockPit ()
	{
		max = 10;
		lives = 3;
		multiplier = 1;
		tick = 5f;
	}
	
	public virtual void Start ()
	{
		// Twice the default -9.81 downward gravity.
		Physics.gravity = new Vector3(0, -19.62f, 0);
		Make(0);
		Spawn();
	}
	
	public virtual void Make (object y)
	{
		// The pit's half-size margin keeps it inside the square from -max to max; size is in
		// [1.25, 2).
		float size = UnityEngine.Random.Range((1.25f), 2);
		GameObject iplane = ((GameObject)Instantiate(tilter));
		Vector3 coord;
		GameObject pitcube;
		GameObject north;
		GameObject south;
		GameObject east;
		GameObject west;
		
		Vector3 planePos = iplane.transform.position;
		// y comes in untyped and is converted, so the int pos from Next can be passed in.
		planePos.y = System.Convert.ToSingle(y);
		iplane.transform.position = planePos;
		Vector3 boxSize = ((BoxCollider)iplane.collider).size;
		// The tilter collider spans the area the pit centre may occupy: with max 10 and size 1.5,
		// x and z become 17.
		boxSize.x = (max - size) * 2;
		((BoxCollider)iplane.collider).size = boxSize;
		boxSize = ((BoxCollider)iplane.collider).size;
		boxSize.z = (max - size) * 2;
		((BoxCollider)iplane.collider).size = boxSize;
		coord = new Vector3(UnityEngine.Random.Range(-max + size, max - size), System.Convert.ToSingle(y), UnityEngine.Random.Range(-max + size, max - size));
		pitcube = ((GameObject)Instantiate(pit));
		pitcube.transform.position = coord;
		pitcube.transform.localScale = new Vector3(size, size, 1);
		Debug.Log(coord);
		north = ((GameObject)Instantiate(cube));
		// Each wall is placed at a layer edge and scaled from the gaps between the pit edges
		// (coord ± size/2) and the bounds ±max; south starts at the (max, max) corner with negated
		// scales.
		north.transform.position = new Vector3(-max, System.Convert.ToSingle(y), coord.z + size / 2);
		north.transform.localScale = new Vector3(max - north.transform.position.z, 1, Mathf.Abs(-max - coord.x - size / 2));
		south = ((GameObject)Instantiate(cube));
		south.transform.position = new Vector3(max, System.Convert.ToSingle(y), max);
		south.transform.localScale = new Vector3(-(max - coord.z + size / 2), 1, -(max - (coord.x + size / 2)));
		east = ((GameObject)Instantiate(cube));
		east.transform.position = new Vector3(coord.x - size / 2, System.Convert.ToSingle(y), -max);
		east.transform.localScale = new Vector3(Mathf.Abs(-max - (coord.z - size / 2)), 1, max - (coord.x - size / 2));
		west = ((GameObject)Instantiate(cube));
		west.transform.position = new Vector3(-max, System.Convert.ToSingle(y), -max);
		west.transform.localScale = new Vector3(Mathf.Abs(-max - (coord.z + size / 2)), 1, Mathf.Abs(-max - (coord.x - size / 2)));
		// Parenting makes the pit and walls move and rotate with the tilter copy.
		pitcube.transform.parent = iplane.transform;
		north.transform.parent = iplane.transform;
		south.transform.parent = iplane.transform;
		east.transform.parent = iplane.transform;
		west.transform.parent = iplane.transform;
	}
	
	public virtual IEnumerator Next (object playerball)
	{
		// With multiplier 3, clearing a layer adds 1500 and raises it to 4; tick 20 restarts the
		// bonus window.
		score += multiplier * 500;
		multiplier += 1;
		tick = 20;
		// pos falls 15 per layer, which also moves the camera target in Update and the spawn
		// height.
		pos -= 15;
		Make(pos);
		Destroy((player).gameObject);
		yield return new WaitForSeconds(2);
		// The new ball appears 10 above the new layer without using a life, unlike Spawn.
		player = ((GameObject)Instantiate(ball, new Vector3(0, (pos + 10), 0), Quaternion.identity)).transform;
	}
	
	public virtual void DestroyMe (object me)
	{
		// Coerce turns the untyped argument into a UnityEngine.Object so Destroy can take it.
		Destroy(((UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(me, typeof(UnityEngine.Object))));
	}
	
	public virtual void Update ()
	{
		if ((transform.position.y != (pos + 8)))
		{
			// Eases toward pos + 8 at deltaTime * 2 of the gap per frame; within 0.05 it snaps
			// exactly, so the equality test passes and the fall check below can run.
			float y = Mathf.Lerp(transform.position.y, (pos + 8), (Time.deltaTime * 2));
			Vector3 newPos = transform.position;
			newPos.y = y;
			transform.position = newPos;
			if (!(transform.position.y >= (pos + 8.05f)) && !(transform.position.y <= (pos + 7.95f)))
			{
				newPos = transform.position;
				newPos.y = pos + 8;
				transform.position = newPos;
			}
		}
		else if (player)
		{
			// Checked only once settled: when pos is -15, a ball below -45 is removed and Spawn
			// tries to use a life.
			if (!(player.position.y >= (pos - 30)))
			{
				Destroy((player).gameObject);
				Spawn();
			}
		}
		if ((tick <= 0))
		{
			// Once the window runs out the multiplier drops to 1 and tick stays at 0 instead of
			// going negative.
			multiplier = 1;
			tick = 0;
		}
		else
		{
			tick -= Time.deltaTime;
		}
	}
	
	public virtual void Spawn ()
	{
		// From 3 lives, the Start spawn and two falls use them all; after that no ball is created.
		if ((lives > 0))
		{
			player = ((GameObject)Instantiate(ball, new Vector3(0, (pos + 10), 0), Quaternion.identity)).transform;
			lives += -1;
			multiplier = 1;
		}
	}
	
	public virtual void OnGUI ()
	{
		GUI.color = Color.black;
		GUI.Label(new Rect(50, 20, 200, 50), ("SCORE " + score), scoreStyle);
		GUI.Label(new Rect((Screen.width - 150), 20, 200, 50), (lives + " LIVES"), scoreStyle);
		if ((multiplier > 1))
		{
			// Shifts from green toward red as tick falls from 8 to 0; with tick 20 after a clear,
			// the negative ratio is clamped by Color.Lerp to green.
			GUI.color = Color.Lerp(Color.green, Color.red, ((8 - tick) / 8));
			GUI.Label(new Rect((Screen.width / 2 - 50), 20, 100, 100), (multiplier + "X"), multiplierStyle);
		}
		// Until Inputs.control is activated, codeImage and the connection code are drawn at screen
		// centre.
		if (!(Inputs.control.activated))
		{
			GUI.color = Color.white;
			GUI.DrawTexture(new Rect(Screen.width / 2 - 128, Screen.height / 2 - 64, 256, 128), codeImage);
			GUI.Label(new Rect((Screen.width / 2 - 20), (Screen.height / 2 + 10), 256, 128), Inputs.ConnectionCode(), scoreStyle);
		}
	}
	
	public virtual void Main ()
	{
	}
}
