/*
 * Downloads an image and sets it as the main texture of this object's material. Start runs as a
 * coroutine. The URL is the URLMiledex text resource followed by chemin and nomDeMonImage, and
 * yielding the WWW waits for the download to finish before its texture is read.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ImageLoader : MonoBehaviour {
    
        public string chemin = "EC1/";

    public string nomDeMonImage = "ec1-ia-03.jpg";

    private string url;

    public string noteAdresse = "SI2/";

    public string noteChemin = "si2-ia-01.jpg";

    public ImageLoader() {
        
        chemin = "EC1/";
        
        nomDeMonImage = "ec1-ia-03.jpg";
        
        noteAdresse = "SI2/";
        
        noteChemin = "si2-ia-01.jpg";
    }
    
        public IEnumerator Start() {
        TextAsset textFile = (TextAsset) Resources.Load("URLMiledex", typeof(TextAsset));
        url = ((textFile + chemin) + nomDeMonImage);
        Debug.Log(url);
        WWW www = new  WWW (url);
        yield return www;
        renderer.material.mainTexture = www.texture;
    }
}
