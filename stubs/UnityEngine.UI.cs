// Stand-in for the Unity engine's UI, event system, navigation and scene management
// (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.AI, UnityEngine.SceneManagement).
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite overrideSprite;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    /// <summary>
    /// The value is kept between minValue and maxValue, as in Unity.
    /// </summary>
    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1;
        float current;

        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public GameObject selectedObject;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The scene asked for is loaded at the start of the next frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pending = sceneName;
        }
    }
}
