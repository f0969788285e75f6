/*
 * Pulses the attached light while the static WiiAlbenix.gauche flag is set, taking its intensity
 * from 3 down to 0 and back once every duration seconds, and holds it at 0 otherwise.
 */
using UnityEngine;

[System.Serializable]
public class LeftLightPulse : MonoBehaviour {
    
        public float duration = 1.0f;

    public LeftLightPulse() {
        
        duration = 1f;
    }
    
        public void  Update() {
        if (WiiAlbenix.gauche) {
            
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
