// Stand-in for the Unity engine's services (UnityEngine): time, saved preferences, input, logging,
// resources, audio, animator, immediate-mode GUI and the plain components the scripts name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>
    /// Typed values kept in memory; a missing key reads 0, 0f or "".
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and are never written to storage, unlike Unity,
        /// which keeps them across runs.
        /// </summary>
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitting = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the address, where Unity opens it.
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }

        public static int touchCount
        {
            get { return Engine.touches.Length; }
        }

        public static Touch[] touches
        {
            get { return Engine.touches; }
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject o = Engine.scene.Find(g => g.activeInHierarchy && g.tag == "MainCamera");
                return o == null ? null : o.GetComponent<Camera>();
            }
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Empty body: nothing plays, unlike Unity, which starts the assigned clip.
        /// </summary>
        public void Play()
        {
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }
    }

    public struct Rect
    {
        /// <summary>
        /// Keeps none of its arguments, unlike Unity's Rect, which stores position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public class GUIStyle
    {
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle horizontalSlider = new GUIStyle();
        public GUIStyle horizontalSliderThumb = new GUIStyle();
    }

    /// <summary>
    /// Draws nothing: a label shows no text and a slider gives back its value kept between its ends.
    /// </summary>
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            return Math.Clamp(value, leftValue, rightValue);
        }
    }

    public class Sprite : Object
    {
    }

    public class ParticleSystem : Component
    {
    }

    public class Collider : Behaviour
    {
    }

    public class MeshCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
