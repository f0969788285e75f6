/*
 * Draws the same heads-up items as BlockPit's OnGUI with its own private fields: a multiplier
 * label at the top centre while multiplier exceeds 1, tinted by tick, and the text from
 * Inputs.ConnectionCode near the left edge while Inputs.control is not activated.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class MultiplierHud : MonoBehaviour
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
	public MultiplierHud ()
	{
		max = 10;
		lives = 3;
		multiplier = 1;
		tick = 5f;
	}
	
	public virtual void OnGUI ()
	{
		GUI.color = Color.black;
		if ((multiplier > 1))
		{
			// With tick 4 the ratio is 0.5, halfway between green and red.
			GUI.color = Color.Lerp(Color.green, Color.red, ((8 - tick) / 8));
			GUI.Label(new Rect((Screen.width / 2 - 50), 5, 50, 50), (multiplier + "X"), multiplierStyle);
		}
		if (!(Inputs.control.activated))
		{
			GUI.color = Color.white;
			GUI.Label(new Rect((Screen.width / 10 - 10), (Screen.height / 2 + 5), 500, 400), Inputs.ConnectionCode(), scoreStyle);
		}
	}
	
	public virtual void Main ()
	{
	}
}
