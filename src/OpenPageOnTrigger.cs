/*
 * When any collider enters this trigger, runs JavaScript in the hosting web page that opens a page
 * in a named frame.
 */
using UnityEngine;

[System.Serializable]
public class OpenPageOnTrigger : MonoBehaviour {
    
        public OpenPageOnTrigger() {
    }
    
        public void  OnTriggerEnter(Collider other) {
        string js = ("window.open(\'balise-010.html\',\'framecc\')");
        Application.ExternalEval(js);
    }
}
