/*
 * Pulses the attached light while Unity's Horizontal axis is negative, taking its intensity from 3
 * to 0 and back once every duration seconds; at 0 or above the light is off.
 */
using UnityEngine;

[System.Serializable]
public class LeftTurnLight : MonoBehaviour {
    
        public float duration = 1.0f;

    public LeftTurnLight() {
        
        duration = 1f;
    }
    
        public void  Update() {
        if (!(((Input.GetAxis("Horizontal") >= 0)))) {
            float phi = ((Time.time/duration)*((2*Mathf.PI)));
            float amplitud = (((Mathf.Cos(phi)*0.5f)) + 0.5f);
            light.intensity = (amplitud*3);
            
        }
        else
        {
            light.intensity = 0;
        }
        
    }
}
