// Stand-in for the engine's API: input, log, GUI, application, resources, downloads and
// gravity, answering from state that the host program sets. It is not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    /// <summary>Key numbers as the engine has them; only the keys used.</summary>
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }

    public static class Input
    {
        /// <summary>HOST: the keys held.</summary>
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        /// <summary>HOST: the keys pressed this frame, by name.</summary>
        public static HashSet<string> keysDown = new HashSet<string>();
        /// <summary>HOST: the axes' values; a missing axis reads 0.</summary>
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class GUIStyle
    {
    }

    public static class GUI
    {
        /// <summary>HOST: the texts drawn this frame.</summary>
        public static List<string> drawn = new List<string>();

        public static Color color = Color.white;

        public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(text); }
        public static void Box(Rect position, string text) { drawn.Add(text); }
        public static void DrawTexture(Rect position, Texture image) { }

        /// <summary>Nothing drags it: the value comes back as given.</summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return value;
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer,
        WindowsWebPlayer,
        OSXWebPlayer,
    }

    public static class Application
    {
        /// <summary>HOST: the addresses opened and the scripts run on the hosting page.</summary>
        public static List<string> log = new List<string>();
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

        public static void OpenURL(string url) { log.Add(url); }
        public static void ExternalEval(string script) { log.Add(script); }
    }

    public class TextAsset : Object
    {
        public string text;

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        internal static readonly string DefaultFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>HOST: the folder the resources are read from.</summary>
        public static string folder = DefaultFolder;

        /// <summary>The text of folder/name.txt, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(folder, path + ".txt");
            return systemTypeInstance == typeof(TextAsset) && File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    /// <summary>Downloads at once: http(s) with HttpClient, file:// from disk.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        public byte[] bytes = new byte[0];
        public string error;

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }
}
