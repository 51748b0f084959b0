// Stand-in for the Unity engine's player loop: the loaded scene, prefabs, frames, Invoke,
// coroutines and delayed Destroy. The start registers its scenes and prefabs here and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            float due;
            int frameStarted;

            /// <summary>
            /// Runs to the next yield; a WaitForSeconds waits scaled time, anything else one frame.
            /// </summary>
            public bool Step()
            {
                if (!body.MoveNext())
                {
                    return false;
                }
                // Any yield other than WaitForSeconds waits just one frame here, including a
                // nested coroutine or WaitForSecondsRealtime, unlike Unity, which waits for the
                // nested coroutine to finish or for real time to pass.
                due = Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0);
                frameStarted = frame;
                return true;
            }

            public bool Due
            {
                get { return frame > frameStarted && Time.time >= due; }
            }
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];
        internal static string pending;
        internal static bool quitting;
        static int frame;

        internal static void Reset()
        {
            scene.Clear();
            scenes.Clear();
            prefabs.Clear();
            Clear();
            pending = null;
            quitting = false;
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            AudioListener.volume = 1;
            AudioListener.pause = false;
        }

        static void Clear()
        {
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
        }

        /// <summary>
        /// Takes a built object out of the scene and keeps it as an asset under path.
        /// </summary>
        internal static void AddPrefab(string path, GameObject prefab)
        {
            foreach (Transform t in Tree(prefab.transform))
            {
                scene.Remove(t.gameObject);
            }
            prefabs[path] = prefab;
        }

        static IEnumerable<Transform> Tree(Transform root)
        {
            return new[] { root }.Concat(root.children.SelectMany(Tree));
        }

        internal static IEnumerable<GameObject> Active()
        {
            return scene.Where(o => o.activeInHierarchy).ToList();
        }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            return Active().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.started == started).ToList();
        }

        /// <summary>
        /// One frame: a scene asked for is loaded, time moves by dt times timeScale, Start runs for
        /// new behaviours, then FixedUpdate, Update, due Invokes and coroutines, Destroy and OnGUI.
        /// </summary>
        internal static void Frame(float dt)
        {
            if (pending != null)
            {
                Load();
            }
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            for (var todo = Behaviours(false); todo.Count > 0; todo = Behaviours(false))
            {
                foreach (MonoBehaviour b in todo.Where(b => b.enabled && b.gameObject.activeInHierarchy))
                {
                    b.started = true;
                    Safe(b, "Start");
                }
            }
            // FixedUpdate runs at most once per frame here, whatever dt is, unlike Unity, which
            // runs it zero or more times per frame on a fixed timestep.
            if (Time.timeScale > 0)
            {
                Behaviours(true).ForEach(b => Safe(b, "FixedUpdate"));
            }
            Behaviours(true).ForEach(b => Safe(b, "Update"));
            // LateUpdate is never called here, unlike Unity, which calls it after Update each
            // frame.
            RunInvokes();
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || r.Due && !Safe(r.owner, () => r.Step()))
                {
                    routines.Remove(r);
                }
            }
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                foreach (Transform t in Tree(d.Key.transform))
                {
                    t.gameObject.destroyed = true;
                    scene.Remove(t.gameObject);
                }
                d.Key.transform.SetParent(null);
            }
            Behaviours(true).ForEach(b => Safe(b, "OnGUI"));
            keys.Clear();
            touches = new Touch[0];
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.due > Time.time)
                {
                    continue;
                }
                if (i.repeat < 0 || !i.target)
                {
                    invokes.Remove(i);
                }
                else
                {
                    i.due += i.repeat;
                }
                if (i.target)
                {
                    Safe(i.target, i.method);
                }
            }
        }

        static void Load()
        {
            string name = pending;
            pending = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded.");
                return;
            }
            // Every object is destroyed, unlike Unity, which keeps objects marked
            // DontDestroyOnLoad across a single-mode scene load.
            foreach (GameObject o in scene)
            {
                o.destroyed = true;
            }
            scene.Clear();
            Clear();
            Application.loadedLevelName = name;
            build();
        }

        static void Safe(MonoBehaviour b, string method)
        {
            Safe(b, () => { b.Call(method); return true; });
        }

        /// <summary>
        /// As in Unity, an exception in a script is logged and the frame goes on.
        /// </summary>
        static bool Safe(MonoBehaviour b, Func<bool> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                e = (e as TargetInvocationException)?.InnerException ?? e;
                Debug.Log(e.GetType().Name + ": " + e.Message + " (" + b.GetType().Name + ")");
                return false;
            }
        }
    }
}
