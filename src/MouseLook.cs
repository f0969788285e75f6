/*
 * Turns the object by accumulated angles, rotationX about the up axis and rotationY about the left
 * axis, each clamped and composed onto originalRotation. Start captures originalRotation before
 * the first Update, so every turn is relative to the starting orientation. The static
 * WiiAlbenix.gauche and droite flags step the yaw in every mode. The Horizontal and Vertical axes
 * then add to the angles as far as the RotationAxes mode allows. An on-screen slider scales both
 * sensitivities.
 */
using UnityEngine;

[System.Serializable]
public class MouseLook : MonoBehaviour {

    
    
        public RotationAxes axes = RotationAxes.MouseXAndY;

    /// <summary>
    /// Degrees per frame at full axis, not scaled by frame time.
    /// </summary>
    public float SensibiliteX = 3;

    public float SensibiliteY = 3;

    public float minimumX = -360f;

    public float maximumX = 360f;

    public float minimumY = -60f;

    public float maximumY = 60f;

    /// <summary>
    /// Running totals in degrees, kept within the matching minimum and maximum by ClampAngle.
    /// </summary>
    public float rotationX = 0;

    public float rotationY = 0;
    
        public Quaternion originalRotation;

    public float RotationSliderValue = 2.0f;
    
        public static float volume;

    public MouseLook() {
        
        
        
        
        SensibiliteX = 3;
        
        SensibiliteY = 3;
        
        minimumX = -360;
        
        maximumX = 360;
        
        minimumY = -60;
        
        maximumY = 60;
        
        
        
        RotationSliderValue = 2.0f;
    }
    
        public void  OnGUI() {
        RotationSliderValue = GUI.HorizontalSlider(new  Rect (0, 100, 100, 20), RotationSliderValue, 0.0f, 10.0f);
        GUI.Box(new  Rect (0, 80, 100, 35), "Rotation");
        Debug.Log(RotationSliderValue);
    }
    
        public void  Update() {
        // The slider value is halved, so the default 2 gives 3 degrees per frame at full input and
        // 10 gives 15.
        float SensiX = (SensibiliteX*((RotationSliderValue/2)));
        float SensiY = (SensibiliteY*((RotationSliderValue/2)));
        
        Quaternion xQuaternion = new Quaternion();
        
        Quaternion yQuaternion = new Quaternion();
        
        Debug.Log(xQuaternion);
        
        if (WiiAlbenix.gauche) {
            
            // With gauche and droite both set, the two steps cancel.
            rotationX += (-1*(SensiX));
            
            rotationX = ClampAngle(rotationX, minimumX, maximumX);
            
            xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
            
            transform.localRotation = (originalRotation*xQuaternion);
            
            
        }
        
        if (WiiAlbenix.droite) {
            
            rotationX += (1*(SensiX));
            
            rotationX = ClampAngle(rotationX, minimumX, maximumX);
            
            xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
            
            transform.localRotation = (originalRotation*xQuaternion);
            
            
        }
        
        // Dead zone: unless an axis that this mode reads is at 0.2 or more, the rest is skipped.
        if (!(((axes != RotationAxes.MouseY && Mathf.Abs(Inputs.GetAxis("Horizontal")) >= 0.2f) || (axes != RotationAxes.MouseX && Mathf.Abs(Inputs.GetAxis("Vertical")) >= 0.2f))))         return;
        // The dead zone passes or fails as a whole: in MouseXAndY, Horizontal 0.5 with Vertical
        // 0.1 lets the 0.1 pitch through as well.
        if (axes == RotationAxes.MouseXAndY) {
            
            rotationX += (Inputs.GetAxis("Horizontal")*(SensiX));
            
            rotationY += (Inputs.GetAxis("Vertical")*(SensiY));
            
            rotationX = ClampAngle(rotationX, minimumX, maximumX);
            
            rotationY = ClampAngle(rotationY, minimumY, maximumY);
            
            xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
            
            yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);
            
            // Yaw is applied before pitch, so the pitch turns about the left axis after it has
            // been yawed.
            transform.localRotation = ((originalRotation*xQuaternion)*yQuaternion);
            
            
        }
        else
        {
            if (axes == RotationAxes.MouseX) {
                
                rotationX += (Inputs.GetAxis("Horizontal")*(SensiX));
                
                rotationX = ClampAngle(rotationX, minimumX, maximumX);
                
                xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                
                transform.localRotation = (originalRotation*xQuaternion);
                
                
            }
            else
            {
                rotationY += (Inputs.GetAxis("Vertical")*(SensiY));
                
                rotationY = ClampAngle(rotationY, minimumY, maximumY);
                
                yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);
                
                transform.localRotation = (originalRotation*yQuaternion);
                
            }
             
        }
         
    }
    
        public void  Start() {
        // Freezing physics rotation stops a rigidbody from turning the object away from these
        // angles.
        if (rigidbody) rigidbody.freezeRotation = true;
        originalRotation = transform.localRotation;
    }
    
    
    
        /// <summary>
        /// Wraps the angle by at most one turn, then clamps it: -370 becomes -10 and 400 becomes
        /// 40, but -800 only reaches -440 before it is clamped to min.
        /// </summary>
        public static float ClampAngle(float angle, float min, float max) {
        
        if (!(((angle >= -360)))) angle += 360;
        
        if (!(((angle <= 360)))) angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
