/*
 * Tilts this object toward the input axes while "Hold" is pressed, and eases it back toward level
 * otherwise. Entering its trigger messages the main camera to advance a level and to remove this
 * object.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public partial class Tilt : MonoBehaviour
{
    public Vector3 rotation;
    public bool moveable;

    public Tilt()
    {
        rotation = Vector3.zero;
        moveable = true;
    }

    public virtual void Update()
    {
        if (moveable)
        {
            Vector2 move = Vector2.zero;
            if (Inputs.GetButton("Hold"))
            {
                move =
                    new
                        Vector2(Inputs.GetAxis("Horizontal"),
                                Inputs.GetAxis("Vertical"));
            }

            // The target angle is -move*30, so full input leans up to 30 degrees. The +180 and
            // -180 cancel out. Lerp with deltaTime covers part of the gap each frame. With no
            // input the target is 0, and the tilt decays back to flat.
            rotation.x =
                Mathf.Lerp(180 + rotation.x, 180 - move.y * 30,
                           Time.deltaTime) - 180;

            rotation.z =
                Mathf.Lerp(180 + rotation.z, 180 - move.x * 30,
                           Time.deltaTime) - 180;
            transform.localEulerAngles = rotation;
        }
    }
    public virtual void OnTriggerEnter(Collider info)
    {
        // Passes the entering object, expected to be a ball, to Next, then this plate to
        // DestroyMe.
        Camera.main.SendMessage("Next", info.gameObject);
        Camera.main.SendMessage("DestroyMe", gameObject);
    }
    public virtual void  Main() {
    }
}
