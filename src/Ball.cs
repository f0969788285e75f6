/*
 * Pushes the ball's rigidbody from this player's axes while that player holds "Hold", and keeps a
 * score that Score raises and sends out through Inputs.control.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Ball : MonoBehaviour
{
	public int player;
	public int score;
	public virtual void Update ()
	{
		Vector2 move = Vector2.zero;
		if (Inputs.GetButton("Hold", player))
		{
			move = new Vector2(Inputs.GetAxis("Horizontal", player), Inputs.GetAxis("Vertical", player));
		}
		// The vertical axis is negated onto z, and force is not frame-dependent: with axis 1 and
		// deltaTime 0.02, x force is 200.
		rigidbody.AddForce(((move.x * 10000) * Time.deltaTime), 0, ((-move.y * 10000) * Time.deltaTime));
	}
	
	public virtual void Score (int points)
	{
		score += points;
		Inputs.control.SetDestination(player);
		Inputs.control.SendInfo(400, 400, 200, 200, ("Score \n " + score), (-1));
	}
	
	public virtual void Main ()
	{
	}
}
