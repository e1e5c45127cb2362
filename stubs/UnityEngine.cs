// Stand-in for the Unity engine (not rebuilt): only the members that the game's scripts and their
// host call. What a player would see or hear is written to the console, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf) Console.WriteLine(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Calls the named method, private ones too, on each script of this object, as the host does
        // for Start, FixedUpdate, trigger events and button clicks.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>())
            {
                // A script without the method is skipped silently, while Unity by default logs an
                // error when no script on the object has a receiver.
                var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(script, value == null ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        static List<IEnumerator> waiting = new List<IEnumerator>();

        // Runs the coroutine up to its first yield now, the rest in the frames that follow.
        public void StartCoroutine(IEnumerator routine)
        {
            // Whatever the coroutine yields is ignored, so each yield lasts exactly one
            // RunNextFrame, while Unity waits on the yielded instruction, such as a WWW request or
            // WaitForSeconds.
            if (routine.MoveNext()) waiting.Add(routine);
        }

        // Called by the host: runs the next frame, taking each waiting coroutine on to its next yield.
        public static void RunNextFrame()
        {
            var running = waiting;
            waiting = new List<IEnumerator>();
            foreach (var routine in running)
                if (routine.MoveNext()) waiting.Add(routine);
        }

        public static void print(object message) => Debug.Log(message);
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

        public Vector3 normalized
        {
            get
            {
                var magnitude = (float)Math.Sqrt(x * x + y * y + z * z);
                return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            // The force is added straight to velocity, ignoring mass and time step, while in Unity
            // a force changes velocity by force times time step over mass.
            velocity = velocity + force;
            Console.WriteLine(gameObject.name + " pushed by " + force + ", velocity " + velocity);
        }
    }

    public class Collider2D : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Plays even when the object is inactive, while Unity will not play an audio source on
            // an inactive object.
            isPlaying = true;
            Console.WriteLine("Sound plays: " + gameObject.name);
        }

        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        public void Play(string stateName) => Console.WriteLine("Animation " + stateName + " plays on " + gameObject.name);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var value) && value is string text ? text : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    // identifier, version and internetReachability are set by the host.
    public static class Application
    {
        public static string identifier;
        public static string version;
        public static NetworkReachability internetReachability;
        public static int loadedLevel => SceneManager.loadedSceneIndex;

        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void OpenURL(string url) => Console.WriteLine("URL opened: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class TextAsset { }

    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value) => fields[fieldName] = value;
    }

    // POSTs the form's fields over HTTP; the reply is awaited when text or error is first read.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<HttpResponseMessage> request;

        public WWW(string url, WWWForm form)
        {
            request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        public string error
        {
            get
            {
                try
                {
                    var response = request.Result;
                    return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (AggregateException e)
                {
                    return e.InnerException.Message;
                }
            }
        }

        public string text => request.Result.Content.ReadAsStringAsync().Result;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int loadedSceneIndex { get; private set; }

        public static void LoadScene(int sceneBuildIndex)
        {
            loadedSceneIndex = sceneBuildIndex;
            // The load takes effect immediately, while Unity finishes LoadScene in the next frame.
            Console.WriteLine("Level loaded: " + sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
