// A stand-in for the Unity engine, which is not rebuilt here: only the members that the scripts in
// src/ call, plus the few hooks that the host in example/ needs to build scenes and run frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        /// <summary>Host hook: the objects of the loaded scene.</summary>
        public static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.tag == tag);

        /// <summary>Calls the named method, private ones too, on each component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components) Call(component, methodName, value);
        }

        internal static void Call(Component target, string methodName, object value = null)
        {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly List<(MonoBehaviour target, string methodName, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        bool started;

        public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.time + time));

        /// <summary>Host hook: Start, once, on each behaviour of the scene that has not had it.</summary>
        public static void StartAll()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                GameObject.Call(behaviour, "Start");
            }
        }

        /// <summary>Host hook: one frame of the engine's loop, after the keys of the frame are held.</summary>
        public static void UpdateAll(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            StartAll();
            foreach (var behaviour in Behaviours()) GameObject.Call(behaviour, "Update");
            // A small margin, since steps of 0.1 s added up as floats can fall just short of a delay.
            foreach (var due in invokes.FindAll(i => i.due <= Time.time + 1e-4f))
            {
                invokes.Remove(due);
                GameObject.Call(due.target, due.methodName);
            }
        }

        static List<MonoBehaviour> Behaviours() => GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public void Rotate(Vector3 axis, float angle) => eulerAngles += axis * angle;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> parameters = new Dictionary<int, bool>();
        string state;

        public static int StringToHash(string name) => name.GetHashCode();

        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public bool GetBool(string name) => parameters.GetValueOrDefault(StringToHash(name));
        public void SetTrigger(int id) => parameters[id] = true;
        public void ResetTrigger(int id) => parameters[id] = false;

        /// <summary>Host hook: the state that the controller is in now.</summary>
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        /// <summary>The clips played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class AudioClip
    {
        public string name;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum KeyCode { Escape, LeftArrow, RightArrow, UpArrow, DownArrow, LeftShift, A, D, S, W }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

        /// <summary>Host hook: the keys held in this frame.</summary>
        public static void Hold(IEnumerable<KeyCode> keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldBefore.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Set by Quit, for the host to act on.</summary>
        public static bool quitAsked;

        public static void Quit() => quitAsked = true;
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build index asked for and not loaded yet, or -1; the host loads it.</summary>
        public static int sceneAsked = -1;

        public static void LoadScene(int sceneBuildIndex) => sceneAsked = sceneBuildIndex;
    }
}
