// Stand-in for the Unity engine (not Unity's code): screen, input, application, log, saved
// preferences, random numbers, camera, textures, sound and the 2D box collider. Nothing is drawn
// and nothing is heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 and writable in this stub, unlike Unity, whose Screen.width and
        /// height are read-only and report the real display.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>The pointer is set by the event stand-in while it drags.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool mouseDown;

        public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// Always LinuxPlayer in this stub, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>Prints the address that a device would open.</summary>
        public static void OpenURL(string url) { Console.WriteLine("[open URL] " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
        public static void ClearDeveloperConsole() { }
    }

    /// <summary>
    /// Kept in a text file, a line each (key, tab, value), so that a later start sees what an
    /// earlier one saved. The file is PlayerPrefs.txt in the working directory unless path is set.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        public static string path { get { return file; } set { file = value; values = null; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file))
                        {
                            string[] parts = line.Split('\t');
                            values[parts[0]] = parts[1];
                        }
                }
                return values;
            }
        }

        static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
                lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each change is written to the file at once in this stub, whereas Unity writes
            // preferences to disk on quit or on PlayerPrefs.Save.
            Save();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key)
        {
            int value;
            return Values.ContainsKey(key) && int.TryParse(Values[key], out value) ? value : 0;
        }

        public static string GetString(string key) { return Values.ContainsKey(key) ? Values[key] : ""; }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>The maximum is exclusive, and min is returned when the range is empty.</summary>
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        /// <summary>
        /// Copies no pixels in this stub, unlike Unity, which reads them from the active render
        /// target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100); }

        /// <summary>Throws when the rectangle leaves the texture, as Unity does.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (rect.x < 0 || rect.y < 0 || rect.xMax > texture.width || rect.yMax > texture.height)
                throw new ArgumentException("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") from a " + texture.width + "x" + texture.height + " texture.");
            return new Sprite();
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (gameObject.GetComponent<Camera>() != null)
                        return gameObject.GetComponent<Camera>();
                return null;
            }
        }

        public float aspect
        {
            get { return targetTexture != null ? (float)targetTexture.width / targetTexture.height : (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which renders the camera's view.
        /// </summary>
        public void Render() { }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Plays no sound in this stub, unlike Unity.
        /// </summary>
        public void Play() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>The bounds are the size times the lossy scale, around the object's world position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds { get { return transform.Box(size); } }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>Declared for the scripts' Android branch; this machine is not Android.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { throw new NotSupportedException("Android only"); }

        public void Call(string methodName, params object[] args) { throw new NotSupportedException("Android only"); }
        public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException("Android only"); }
        public T GetStatic<T>(string fieldName) { throw new NotSupportedException("Android only"); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException("Android only"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
