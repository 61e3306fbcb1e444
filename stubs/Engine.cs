// Stand-in for the Unity engine (namespace UnityEngine). It is not the engine: it holds the scene's
// objects and runs them frame by frame, with only the members that the game's scripts and the start
// use. Engine.Frame runs one frame; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        internal bool destroyed;

        public string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        static Object Live(Object obj) => obj is null || obj.destroyed ? null : obj;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be passed here, else the cast throws, unlike Unity, which also
            // takes a component. Each component is a field-by-field copy, so references into the
            // original are not redirected to the copy as Unity does.
            GameObject copy = ((GameObject)original).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // The object goes at the end of the first frame that is t seconds of game time from now.
        public static void Destroy(Object obj, float t = 0)
        {
            destroys.Add((obj, Time.time + t));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return scene.SelectMany(go => go.components).OfType<T>().ToArray();
        }

        internal virtual void Kill()
        {
            destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public Transform transform => GetComponent<Transform>();

        // A RectTransform among the components takes the place of the Transform, as in the engine.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            foreach (Type type in components.Contains(typeof(RectTransform)) ? components : components.Prepend(typeof(Transform)))
            {
                var component = (Component)Activator.CreateInstance(type);
                component.gameObject = this;
                this.components.Add(component);
            }
            scene.Add(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(go => go.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An unknown tag gives an empty array here, unlike Unity, which throws for a tag that
            // is not defined.
            return scene.Where(go => go.tag == tag).ToArray();
        }

        internal GameObject Copy()
        {
            var copy = (GameObject)MemberwiseClone();
            copy.name += "(Clone)";
            copy.components = components.Select(component => component.Copy(copy)).ToList();
            scene.Add(copy);
            return copy;
        }

        internal override void Kill()
        {
            base.Kill();
            scene.Remove(this);
            components.ForEach(component => component.Kill());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    // Going through a Transform gives its children.
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public void SetParent(Transform parent)
        {
            // The child is only added to the new parent's list: a null parent throws and an old
            // parent keeps it. In Unity, null moves the child to the root and the old parent lets
            // go.
            parent.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
    }

    public static class Engine
    {
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static Action endOfFrame;

        // An empty scene at time 0, signed out of every game service.
        public static void Reset()
        {
            Object.scene.Clear();
            Object.destroys.Clear();
            Resources.prefabs.Clear();
            started.Clear();
            endOfFrame = null;
            Time.time = 0;
            Time.timeScale = 1;
            Social.Active = new SocialPlatforms.Local();
        }

        // One frame of the given real length: Start once and Update for each enabled script, the
        // bodies move, the due objects go, the one-frame input clears.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(behaviour => behaviour.enabled).ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (started.Add(behaviour)) Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            // Bodies move once per frame by their velocity, with no gravity, drag or collisions,
            // unlike Unity's Rigidbody2D, which falls under gravity by default and steps its
            // physics at a fixed rate.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (var due in Object.destroys.Where(destroy => destroy.time <= Time.time).ToList())
            {
                Object.destroys.Remove(due);
                due.target.Kill();
            }
            Input.Clear();
            endOfFrame?.Invoke();
            endOfFrame = null;
        }

        // A script's exception is printed and the frame goes on.
        static void Call(MonoBehaviour behaviour, string method)
        {
            try
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static readonly HashSet<object> pressed = new HashSet<object>(), released = new HashSet<object>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) => pressed.Contains(button);
        public static bool GetMouseButtonUp(int button) => released.Contains(button);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        // The device's side: a key or mouse button goes down, or a button up, for one frame.
        public static void Press(object keyOrButton)
        {
            pressed.Add(keyOrButton);
        }

        public static void Release(int button)
        {
            released.Add(button);
        }

        internal static void Clear()
        {
            pressed.Clear();
            released.Clear();
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // The scene's side: a prefab is taken out of play and kept under its name.
        public static void Add(GameObject prefab)
        {
            Object.scene.Remove(prefab);
            prefabs[prefab.name] = prefab;
        }

        public static Object Load(string path)
        {
            return prefabs.GetValueOrDefault(path);
        }

        // No art or sound ships: each is a blank placeholder of that name.
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    // Kept in memory and written through to a file in the data folder.
    public static class PlayerPrefs
    {
        static string loadedPath;
        static Dictionary<string, int> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Prefs()
        {
            if (loadedPath != FilePath)
            {
                loadedPath = FilePath;
                prefs = File.Exists(FilePath)
                    ? File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                    : new Dictionary<string, int>();
            }
            return prefs;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Prefs().GetValueOrDefault(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Prefs()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");

        public static event Action quitting;

        public static void Quit()
        {
            // Only raises quitting and the process keeps running, unlike Unity, where the player
            // shuts down; Play stops on its own quit flag.
            quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open " + url);
        }

        // Written at the end of the frame, as the engine does; a blank placeholder image.
        public static void CaptureScreenshot(string filename)
        {
            Engine.endOfFrame += () =>
            {
                Directory.CreateDirectory(persistentDataPath);
                File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
            };
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first object tagged MainCamera is taken even if its Camera is disabled, unlike
        /// Unity, which looks only at enabled cameras.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play()
        {
            if (enabled) Console.WriteLine("Sound " + gameObject.name + ": " + clip.name);
        }
    }

    // Every clip lasts half a second.
    public class Animation : Behaviour
    {
        float end;

        public bool isPlaying => Time.time < end;

        public void Play(string animation)
        {
            end = Time.time + 0.5f;
        }

        public void Rewind()
        {
            if (isPlaying) Play(null);
        }
    }

    public class Rigidbody2D : Component
    {
        internal Vector3 velocity;

        public float mass { get; set; } = 1;

        // As the engine's default force mode: the force acts over one physics step of 0.02 s.
        public void AddForce(Vector2 force)
        {
            velocity += (Vector3)force * (0.02f / mass);
        }
    }
}
