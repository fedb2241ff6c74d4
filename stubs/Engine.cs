// Stand-in for the Unity engine's player loop and scene loading (UnityEngine.SceneManagement): the host
// registers a builder for each scene and calls Engine.runFrame() for every frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static int frame;
        /// <summary>The objects of the active scene.</summary>
        public static List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static string sceneToLoad;
        internal static List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static List<Routine> routines = new List<Routine>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wakeTime;
        }

        /// <summary>One frame: Start, Update, coroutines whose wait is over, Destroys, then a scene load.</summary>
        public static void runFrame(){
            frame++;
            startAll();
            foreach (MonoBehaviour b in activeBehaviours()){
                start(b);
                send(b, "Update");
            }
            foreach (Routine r in routines.ToArray()){
                if (r.owner == null) routines.Remove(r);
                else if (r.wakeTime <= Time.time + 0.001f) step(r);
            }
            foreach (var d in destroys.ToArray()){
                if (d.time <= Time.time + 0.001f){
                    destroys.Remove(d);
                    destroy(d.obj);
                }
            }
            if (sceneToLoad != null) loadScene();
        }

        static List<MonoBehaviour> activeBehaviours(){
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in objects){
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components){
                    if (c is MonoBehaviour b) list.Add(b);
                }
            }
            return list;
        }
        /// <summary>Start on each active behaviour that has not started, also those that a Start activates.</summary>
        static void startAll(){
            List<MonoBehaviour> waiting;
            while ((waiting = activeBehaviours().FindAll(b => !b.started)).Count > 0){
                foreach (MonoBehaviour b in waiting) start(b);
            }
        }
        static void start(MonoBehaviour b){
            if (b.started) return;
            b.started = true;
            send(b, "Start");
        }

        /// <summary>Runs a coroutine up to its next yield; an error is logged and ends it, as in the engine.</summary>
        internal static void step(Routine r){
            bool more;
            try {
                more = r.steps.MoveNext();
            } catch (System.Exception e) {
                Debug.LogError(e);
                more = false;
            }
            if (!more) routines.Remove(r);
            else r.wakeTime = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
        }

        /// <summary>Calls a script's method by name; an error in it is logged, as in the engine. False when there is no such method.</summary>
        public static bool send(object target, string method, params object[] args){
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try {
                m.Invoke(target, args.Length == 0 ? null : args);
            } catch (System.Exception e) {
                Debug.LogError((e as TargetInvocationException)?.InnerException ?? e);
            }
            return true;
        }

        static void destroy(Object obj){
            obj.destroyed = true;
            if (obj is GameObject g){
                objects.Remove(g);
                foreach (Component c in g.components) c.destroyed = true;
                foreach (GameObject child in objects.FindAll(o => ReferenceEquals(o.transform.parent, g.transform))) destroy(child);
            }
        }

        static void loadScene(){
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject g in objects.ToArray()) destroy(g);
            building = true;
            SceneManager.sceneList[name]();
            building = false;
            SceneManager.activeScene.name = name;
            foreach (GameObject g in objects.ToArray()){
                if (g.activeInHierarchy) g.awake();
            }
            // The new scene has started before the player sees it.
            startAll();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The engine's scene list: a builder for each scene name.</summary>
        public static Dictionary<string, System.Action> sceneList = new Dictionary<string, System.Action>();
        internal static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string name){
            if (sceneList.ContainsKey(name)) Engine.sceneToLoad = name;
            else Debug.LogError("Scene '" + name + "' is not in the scene list");
        }
    }
}
