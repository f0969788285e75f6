/*
 * Cycles through seven assigned cameras so that one is enabled at a time. Start enables camera1
 * alone. After that, each time the static WiiAlbenix.mycam flag is set and the interval since the
 * last switch has passed, Update moves cameraEnService to the next index, enables that camera,
 * disables the other six and clears the flag. The flag is cleared only when a switch happens, so a
 * request made too soon waits and fires once the interval has passed.
 */
using UnityEngine;

[System.Serializable]
public class CameraSwitcher : MonoBehaviour {
    
        public Camera camera1;

    public Camera camera2;

    public Camera camera3;

    public Camera camera4;

    public Camera camera5;

    public Camera camera6;

    public Camera camera7;

    /// <summary>
    /// Index of the enabled camera, 1 to 7 in normal use; Start resets it to 1 whatever the
    /// constructor or inspector set.
    /// </summary>
    public int cameraEnService;

    /// <summary>
    /// Whole-second time of the last switch, truncated from Time.time.
    /// </summary>
    public int dernierChangement;

    public int intervalDeChangement = 1;

    public CameraSwitcher() {
        
        cameraEnService = 1;
        
        dernierChangement = 1;
    }
    
        public void  Start() {
        // All seven camera fields must be assigned, since each one is dereferenced here and in
        // every switch.
        camera1.enabled = true;
        camera2.enabled = false;
        camera3.enabled = false;
        camera4.enabled = false;
        camera5.enabled = false;
        camera6.enabled = false;
        camera7.enabled = false;
        cameraEnService = 1;
        Debug.Log((("caméra en service : " + cameraEnService)));
    }
    
        public void  Update() {
        if (WiiAlbenix.mycam) {
            
            // Because dernierChangement is truncated, a switch at 5.7 s stores 5, so with the
            // default interval of 1 the next switch can come once Time.time passes 6, only 0.3 s
            // later.
            if (!(((Time.time <= (dernierChangement + intervalDeChangement)))))             {
                dernierChangement = ((int)Time.time);
                // Wraps 7 back to 1: 7 % 7 = 0 gives 1, and 3 gives 4. A negative value set from
                // outside, such as -3, gives -2, which reaches the default case and leaves the
                // cameras unchanged.
                cameraEnService = (1 + (cameraEnService%7));
                switch (cameraEnService)
                {
                    case 1:
                        camera1.enabled = true;
                        camera2.enabled = false;
                        camera3.enabled = false;
                        camera4.enabled = false;
                        camera5.enabled = false;
                        camera6.enabled = false;
                        camera7.enabled = false;
                        break;
                    case 2:
                        camera1.enabled = false;
                        camera2.enabled = true;
                        camera3.enabled = false;
                        camera4.enabled = false;
                        camera5.enabled = false;
                        camera6.enabled = false;
                        camera7.enabled = false;
                        break;
                    case 3:
                        camera1.enabled = false;
                        camera2.enabled = false;
                        camera3.enabled = true;
                        camera4.enabled = false;
                        camera5.enabled = false;
                        camera6.enabled = false;
                        camera7.enabled = false;
                        break;
                    case 4:
                        camera1.enabled = false;
                        camera2.enabled = false;
                        camera3.enabled = false;
                        camera4.enabled = true;
                        camera5.enabled = false;
                        camera6.enabled = false;
                        camera7.enabled = false;
                        break;
                    case 5:
                        camera1.enabled = false;
                        camera2.enabled = false;
                        camera3.enabled = false;
                        camera4.enabled = false;
                        camera5.enabled = true;
                        camera6.enabled = false;
                        camera7.enabled = false;
                        break;
                    case 6:
                        camera1.enabled = false;
                        camera2.enabled = false;
                        camera3.enabled = false;
                        camera4.enabled = false;
                        camera5.enabled = false;
                        camera6.enabled = true;
                        camera7.enabled = false;
                        break;
                    case 7:
                        camera1.enabled = false;
                        camera2.enabled = false;
                        camera3.enabled = false;
                        camera4.enabled = false;
                        camera5.enabled = false;
                        camera6.enabled = false;
                        camera7.enabled = true;
                        break;
                    default:
                        Debug.Log("au-delà de 7 !");
                        break;
                }
                 
                Debug.Log((("caméra en service : " + cameraEnService)));
                WiiAlbenix.mycam = false;
                }
            
        }
    }
}
