/*
 * Moves the object along its own forward axis each frame from an input axis and from the static
 * WiiAlbenix avance and recul flags, with every step scaled by an on-screen speed slider.
 */
using UnityEngine;

[System.Serializable]
public class ForwardMover : MonoBehaviour {

    
        /// <summary>
        /// A fixed step per frame, not scaled by frame time.
        /// </summary>
        public float Speed = 0.06f;

    public Vector3 rotation = Vector3.zero;

    public bool moveable = true;

    public string AxisSuffix = string.Empty;
    
        public float SpeedSliderValue = 2.0f;

    public static float volume;
    
        public void  OnGUI() {
        // The slider ranges from 0 to 10 and is halved where it is used, so the default 2 leaves
        // Speed as it is and 10 makes it five times larger.
        SpeedSliderValue = GUI.HorizontalSlider(new  Rect (0, 55, 100, 20), SpeedSliderValue, 0.0f, 10.0f);
        GUI.Box(new  Rect (0, 35, 100, 35), "Speed");
        Debug.Log(SpeedSliderValue);
    }
    
        public void  Update() {
        if (moveable) {
            // The axis is negated: a Vertical value of 1 with Speed 0.06 and slider 2 moves the
            // object 0.06 units backward each frame.
            transform.Translate(Vector3.forward*(-Inputs.GetAxis(("Vertical" + AxisSuffix)))*Speed*((SpeedSliderValue/2)), Space.Self);
            if (WiiAlbenix.avance) {
                
                transform.Translate(Vector3.forward*1*Speed*((SpeedSliderValue/2)), Space.Self);
                
            }
            else
            {
                WiiAlbenix.avance = false;
            }
            
            
            
            // When avance and recul are both set, their two steps cancel.
            if (WiiAlbenix.recul) {
                
                transform.Translate(Vector3.forward*-1*Speed*((SpeedSliderValue/2)), Space.Self);
                
                
            }
            else
            {
                WiiAlbenix.recul = false;
            }
            }
    }
}
