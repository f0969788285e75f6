/*
 * Opens a fixed page when this object's collider is clicked: through JavaScript in the hosting
 * page in a web player build, and through Application.OpenURL on other platforms.
 */
using UnityEngine;

[System.Serializable]
public class OpenUrlOnClick : MonoBehaviour {
    
        public OpenUrlOnClick() {
    }
    
        public void  OnMouseDown() {
        if (((Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer))) {
            
            Application.ExternalEval("window.open(\'http://virtual-gallery.example/gallery/perso/html/balise-010.html\');");
            
        }
        else
        {
            Application.OpenURL("http://virtual-gallery.example/gallery/perso/html/balise-010.html");
        }
         
    }
}
