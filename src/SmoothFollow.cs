/*
 * Keeps the camera a set distance behind its target and a set height above it, easing toward the
 * target's yaw and height, and then turns it to look at the target. This runs in LateUpdate, after
 * every Update has run, and does nothing while no target is assigned.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
    
        public Transform target;

    public float distance = 10.0f;

    public float height = 5.0f;

    public float heightDamping = 2.0f;

    public float rotationDamping = 3.0f;

    public SmoothFollow() {
        
        distance = 10f;
        
        height = 5f;
        
        heightDamping = 2f;
        
        rotationDamping = 3f;
    }
    
        public void  LateUpdate() {
        
        if (!target) return;
        
        float wantedRotationAngle = target.eulerAngles.y;
        
        float wantedHeight = (target.position.y + height);
        
        float currentRotationAngle = transform.eulerAngles.y;
        
        float currentHeight = transform.position.y;
        
        // Each frame covers damping times deltaTime of the remaining gap: rotationDamping 3 at a
        // 0.02 s frame closes 6% of the angle.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = target.position;
        // Only yaw and height are eased; the horizontal offset is reset to exactly distance every
        // frame.
        transform.position -= (((currentRotation*Vector3.forward))*distance);
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target);
    }
}
