/*
 * When the character controller walks into a non-kinematic rigidbody, replaces that body's
 * velocity with the horizontal part of the move direction times pushPower.
 */
using UnityEngine;

[System.Serializable]
public class PushRigidbody : MonoBehaviour {
    
        public float pushPower = 2.0f;
    
        public void  OnControllerColliderHit(ControllerColliderHit hit) {
        Rigidbody body = hit.collider.attachedRigidbody;
        if (((body == null || body.isKinematic))) return;
        // A mostly downward move, as when standing on the body, pushes nothing.
        if (((hit.moveDirection.y < -0.3f))) return;
        Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
        body.velocity = (pushDir*pushPower);
    }
}
