// Stand-in for the Unity engine's scripting API (UnityEngine): a plain stand-in, not an engine, with
// only the members that the game's scripts and the example host call. Engine.cs runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b){
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0){
            Engine.destroys.Add((obj, Time.time + t));
        }
        /// <summary>Clones the object and its components into the active scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null){
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.components.Clear();
            // Unlike Unity, only the original's own components are copied, and shallowly; its
            // children are not cloned.
            foreach (Component c in original.components){
                clone.components.Add(c.copyTo(clone));
            }
            clone.transform.position = position;
            clone.transform.parent = parent;
            clone.activeSelf = original.activeSelf;
            Engine.objects.Add(clone);
            if (clone.activeSelf) clone.awake();
            return clone;
        }
        public static Object FindObjectOfType(System.Type type){
            foreach (GameObject g in Engine.objects){
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components){
                    if (type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public bool activeSelf = true;

        /// <summary>Made while a scene is built, it belongs to that scene; made elsewhere, it is an asset.</summary>
        public GameObject(string name){
            this.name = name;
            AddComponent<Transform>();
            if (Engine.building) Engine.objects.Add(this);
        }
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, adding a MonoBehaviour runs no Awake here; Awake waits for a scene load,
        /// SetActive(true) or Instantiate.
        /// </summary>
        public T AddComponent<T>() where T : Component, new(){
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>(){
            foreach (Component c in components){
                if (c is T t) return t;
            }
            return default;
        }
        public void SetActive(bool value){
            activeSelf = value;
            if (value && !Engine.building && Engine.objects.Contains(this)) awake();
        }
        internal void awake(){
            foreach (Component c in components){
                if (c is MonoBehaviour b && !b.awoken){
                    b.awoken = true;
                    Engine.send(b, "Awake");
                }
            }
        }
        public void SendMessage(string method){
            foreach (Component c in components.ToArray()){
                Engine.send(c, method);
            }
        }
        /// <summary>
        /// Matches the whole name only; unlike Unity, a path with "/" finds nothing.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component copyTo(GameObject clone){
            Component c = (Component)MemberwiseClone();
            c.gameObject = clone;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine){
            Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
            Engine.routines.Add(r);
            Engine.step(r);
        }
    }

    public class SerializeField : System.Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z){
            this.x = x; this.y = y; this.z = z;
        }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds){
            this.seconds = seconds;
        }
    }

    public class Animator : Component
    {
        public Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value){
            values[name] = value;
        }
        public bool GetBool(string name) => values.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// A trigger stays true until set otherwise, unlike Unity, which clears it once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name){
            values[name] = true;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip){
            Debug.Log("sound: " + clip.name);
        }
    }

    /// <summary>Saved settings, kept in memory only.</summary>
    public static class PlayerPrefs
    {
        public static Dictionary<string, object> all = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => all.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value){
            all[key] = value;
        }
        public static string GetString(string key) => all.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value){
            all[key] = value;
        }
        public static void DeleteKey(string key){
            all.Remove(key);
        }
        public static void DeleteAll(){
            all.Clear();
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Debug
    {
        public static void Log(object message){
            System.Console.WriteLine(message);
        }
        public static void LogError(object message){
            System.Console.WriteLine("error: " + message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed){
            random = new System.Random(seed);
        }
        /// <summary>A whole number from min up to, but not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.1 s and writable, unlike Unity, whose deltaTime is read-only and varies; time
        /// is the frame count times this.
        /// </summary>
        public static float deltaTime = 0.1f;
        public static float time => Engine.frame * deltaTime;
    }
}
