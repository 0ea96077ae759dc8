// Stand-in for the Unity engine (UnityEngine): a plain replacement written from the game's scripts,
// with only the members they call. EngineHost.cs holds the host side (scenes, frames, input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal Object CloneShallow()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation is ignored, and the original must be a GameObject, which EngineHost
            // copies with its children. Unity also sets the rotation and can clone a component
            // along with its object.
            GameObject copy = EngineHost.CopyTree((GameObject)(Object)original);
            copy.transform.position = position;
            return (T)(Object)copy;
        }

        /// <summary>Takes effect at the end of the frame, as in the engine.</summary>
        public static void Destroy(Object obj)
        {
            // Destroying a component here queues its whole GameObject. Unity removes only that
            // component.
            EngineHost.destroyQueue.Add(((obj as Component)?.gameObject) ?? (GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform as its first component, which transform relies on.
            // Unity gives a plain Transform unless the object is UI.
            components.Add(new RectTransform { gameObject = this });
            EngineHost.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            EngineHost.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
            {
                EngineHost.Awaken(this);
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }

        public int childCount { get { return children.Count; } }

        public Vector3 position { get; set; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            // worldPositionStays is ignored, and position is stored as is rather than relative to
            // the parent, as it is in Unity.
            parentTransform = newParent;
            newParent?.children.Add(this);
            EngineHost.ActivationChanged(gameObject, was);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A direct child by name, active or not.</summary>
        public Transform FindChild(string childName)
        {
            // Unity's lookup also follows a path split by '/'. Here the name is compared only with
            // direct children.
            return children.Find(child => child.name == childName);
        }

        public void SetAsLastSibling()
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 localScale = Vector3.one;
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.Call { owner = this, method = methodName, at = EngineHost.time + time });
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string parameter, bool value)
        {
            // The value is only stored; nothing animates.
            bools[parameter] = value;
        }
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public byte[] bytes;

        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    /// <summary>
    /// Loads from the Resources folder beside the running assembly. Every folder and file name is
    /// matched without regard to case; the same path gives the same asset each time.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path.ToLowerInvariant();
            if (!loaded.ContainsKey(key))
            {
                loaded[key] = Find(path, typeof(T) == typeof(Sprite) ? new[] { ".png" } : new[] { ".json", ".txt" });
            }
            return loaded[key] as T;
        }

        private static Object Find(string path, string[] extensions)
        {
            string[] parts = path.Split('/');
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            for (int i = 0; i < parts.Length - 1; i++)
            {
                folder = Array.Find(Directory.Exists(folder) ? Directory.GetDirectories(folder) : new string[0],
                    d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
                if (folder == null)
                {
                    return null;
                }
            }
            string file = Array.Find(Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0],
                f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase)
                    && Array.IndexOf(extensions, Path.GetExtension(f).ToLowerInvariant()) >= 0);
            if (file == null)
            {
                return null;
            }
            if (extensions[0] == ".png")
            {
                // The sprite holds only its file name; no image is read.
                return new Sprite { name = Path.GetFileNameWithoutExtension(file) };
            }
            return new TextAsset { name = Path.GetFileNameWithoutExtension(file), bytes = File.ReadAllBytes(file) };
        }
    }

    /// <summary>Kept in memory for the life of the process, across scene loads.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity saves these values on the device, so they survive a restart; nothing here is ever
        /// written out.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
        OSXPlayer
    }

    /// <summary>bundleIdentifier and platform are the player settings the host sets.</summary>
    public static class Application
    {
        public static string bundleIdentifier = string.Empty;

        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>Prints the address and opens nothing.</summary>
        public static void OpenURL(string url)
        {
            EngineHost.Print("OpenURL " + url);
        }
    }

    public static class SystemInfo
    {
        public static string deviceName = "host";

        public static string deviceModel = "host";
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Print("" + message);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static int touchCount;

        public static bool GetKeyDown(KeyCode key)
        {
            return EngineHost.keysDown.Contains(key);
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default,
        ASCIICapable
    }

    /// <summary>The host types into the open keyboard with EngineHost.Type.</summary>
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard open;

        public string text;

        public bool done;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            open = new TouchScreenKeyboard { text = text };
            return open;
        }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
        {
            // The keyboard type, autocorrection, multiline and secure are all ignored. Each Open
            // replaces the keyboard that the host types into.
            return Open(text, keyboardType);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }
}
