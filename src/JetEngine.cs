/*
 * While the Vertical axis is negative, emits particles, pulses the attached light and repeats a
 * sound; otherwise it stops emission and turns the light off.
 */
using UnityEngine;

[System.Serializable]
public class JetEngine : MonoBehaviour {
    
        public AudioClip jetsound;

    public float soundrate = 0.02f;

    private float nextsound;

    public float duration = 1.0f;

    public JetEngine() {
        
        soundrate = 0.02f;
        
        duration = 1f;
    }
    
        public void  Update() {
        if (!(((Inputs.GetAxis("Vertical") >= 0)))) {
            particleEmitter.emit = true;
            float phi = ((Time.time/duration)*((2*Mathf.PI)));
            // Cosine pulse between 0 and 1, then times 3: intensity is 3 at time 0 and 0 half a
            // duration later.
            float amplitud = (((Mathf.Cos(phi)*0.5f)) + 0.5f);
            light.intensity = (amplitud*3);
            // Plays the clip at most once per soundrate seconds and never more than once per
            // frame.
            if (!(((Time.time <= nextsound)))) {
                if (jetsound) audio.PlayOneShot(jetsound);
                nextsound = (Time.time + soundrate);
            }
            
            
        }
        else
        {
            particleEmitter.emit = false;
            light.intensity = 0;
        }
        
    }
}
