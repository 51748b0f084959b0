// The start: it does Unity's part. It builds the scenes and prefabs (Scenes.cs), starts "MainMenu",
// and turns each typed command into the input Unity would deliver, running one frame after it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public static class Commands
    {
        /// <summary>
        /// Each frame moves game time by this many seconds, times Time.timeScale, so 50 frames make
        /// one second at normal speed.
        /// </summary>
        const float Step = 0.02f;
        /// <summary>
        /// Reflection flags wide enough to reach private and static members as well as public ones,
        /// so commands can call or set anything a script declares.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Main()
        {
            Boot();
            // Reading stops when input ends, where ReadLine gives null, or once the engine has
            // been flagged as quitting.
            for (string line; !Engine.quitting && (line = Console.ReadLine()) != null;)
            {
                Run(line);
            }
        }

        /// <summary>
        /// Starts afresh: nothing saved, the prefabs built and the main menu's first frame run.
        /// </summary>
        public static void Boot()
        {
            // Reset has to come first: it empties the scene, prefab and scene-builder tables that
            // Register then fills again.
            Engine.Reset();
            Scenes.Register();
            SceneManager.LoadScene("MainMenu");
            Engine.Frame(Step);
        }

        /// <summary>
        /// Runs one typed command and a frame after it, and gives back what they printed.
        /// </summary>
        public static string Run(string line)
        {
            // Console output is captured from here until after the frame that follows the command,
            // so whatever the scripts print during that frame is returned as well.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // RemoveEmptyEntries stops repeated spaces from producing empty words, and it
                // turns a blank line into an empty array, which Do treats as no command.
                Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // A frame runs after every command, including one that failed, so each line advances
            // time by exactly one Step before any extra frames that wait adds.
            Engine.Frame(Step);
            Console.SetOut(console);
            // The captured text is echoed to the real console and also returned, so callers can
            // check it.
            console.Write(output);
            return output.ToString();
        }

        static void Do(string[] words)
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "show":
                    // Only root objects are passed in; Show walks down through the children
                    // itself.
                    Engine.scene.Where(o => o.transform.parent == null).ToList().ForEach(o => Show(o.transform, ""));
                    break;
                case "prefs":
                    PlayerPrefs.values.ToList().ForEach(p => Console.WriteLine(p.Key + " " + p.Value));
                    break;
                case "wait":
                    // Run adds one more frame after this loop, so the loop runs one frame fewer
                    // than the total. For example, wait 1 gives 1 / 0.02 = 50, which runs 49
                    // frames here and 50 in all; wait 0.01 rounds to 0 and runs only Run's frame.
                    for (int i = 1; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); i++)
                    {
                        Engine.Frame(Step);
                    }
                    break;
                case "key":
                    // Frame empties keys when it ends, so a key counts as pressed for the single
                    // frame that Run runs next; an unknown key name makes Enum.Parse throw, and
                    // its message is printed.
                    Engine.keys.Add(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "swipe":
                    // The touch begins at x 200 and is held for one frame, then ends at 200 plus
                    // the distance. Run's frame sees the end, so swipe -100 ends at (100, 300).
                    Touch(TouchPhase.Began, 0);
                    Engine.Frame(Step);
                    Touch(TouchPhase.Ended, float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "set":
                    // For example, set Music Slider.value 0.5 finds the object Music, takes its
                    // Slider and sets that component's value member.
                    Set(Find(words[1]), words[2].Split('.'), words[3]);
                    break;
                default:
                    // Any other first word must have the form Type.Method, with at most one
                    // argument after it.
                    Call(words[0], words.ElementAtOrDefault(1));
                    break;
            }
        }

        static void Touch(TouchPhase phase, float dx)
        {
            // A single touch at a fixed height of 300, moved along x from 200; Frame clears the
            // touches again when it ends.
            Engine.touches = new[] { new Touch { phase = phase, position = new Vector2(200 + dx, 300) } };
        }

        /// <summary>
        /// Calls a method of the first active component of a type, as a button, event trigger,
        /// animation event or contact would.
        /// </summary>
        static void Call(string command, string arg)
        {
            // A word with no dot is neither a built-in command nor Type.Method.
            int dot = command.IndexOf('.');
            if (dot < 0)
            {
                throw new ArgumentException("Unknown command: " + command);
            }
            Type type = TypeNamed(command.Substring(0, dot));
            // Only the method name is matched, so among overloads the first one that reflection
            // lists is called.
            MethodInfo method = type.GetMethods(All).FirstOrDefault(m => m.Name == command.Substring(dot + 1))
                ?? throw new ArgumentException("Unknown method: " + command);
            Object target = Object.FindObjectOfType(type) ?? throw new ArgumentException("No active " + type.Name);
            // Only the first parameter takes the typed argument. If no argument was typed and that
            // parameter has a default, the default is used; every later parameter always gets its
            // default value.
            object[] args = method.GetParameters()
                .Select((p, i) => i > 0 || arg == null && p.HasDefaultValue ? p.DefaultValue : Arg(p.ParameterType, arg))
                .ToArray();
            method.Invoke(target, args);
        }

        /// <summary>
        /// A number or text, or the scene object named: the object itself, its component, an
        /// event with it selected, or a hit at its position.
        /// </summary>
        static object Arg(Type type, string arg)
        {
            if (type.IsPrimitive || type == typeof(string))
            {
                // The invariant culture makes 0.5 parse with a dot whatever the machine's locale
                // is.
                return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
            }
            // With no argument the object stays null, so an event is built with no selected
            // object.
            GameObject o = arg == null ? null : Find(arg);
            if (type == typeof(BaseEventData))
            {
                return new BaseEventData { selectedObject = o };
            }
            if (type == typeof(RaycastHit))
            {
                return new RaycastHit { point = o.transform.position };
            }
            // Any other type is looked up as a component on the named object.
            return type == typeof(GameObject) ? o : o.GetComponent(type);
        }

        static void Set(GameObject o, string[] member, string value)
        {
            // The member word has the form Type.member, for example Slider.value; the component is
            // found by its type name.
            Component c = o.GetComponent(TypeNamed(member[0])) ?? throw new ArgumentException(o.name + " has no " + member[0]);
            FieldInfo field = c.GetType().GetField(member[1], All);
            PropertyInfo property = c.GetType().GetProperty(member[1], All);
            if (field == null && property == null)
            {
                throw new ArgumentException("Unknown member: " + member[1]);
            }
            // The value goes through Arg, so it can be a number or text, or the name of a scene
            // object or its component.
            field?.SetValue(c, Arg(field.FieldType, value));
            property?.SetValue(c, Arg(property.PropertyType, value));
        }

        static GameObject Find(string name)
        {
            // The fallback scans every object in the scene by exact name, inactive ones included,
            // because scene also holds objects that are switched off.
            return GameObject.Find(name) ?? Engine.scene.FirstOrDefault(o => o.name == name)
                ?? throw new ArgumentException("Unknown object: " + name);
        }

        static Type TypeNamed(string name)
        {
            // The game's script assembly and Unity's assembly are searched. Only Component types
            // match, and the first type whose simple name fits is used.
            return new[] { typeof(MainMenu).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
                ?? throw new ArgumentException("Unknown type: " + name);
        }

        /// <summary>
        /// One line an active object: its place, text, slider, button, image, Animator "throw",
        /// CanvasGroup alpha and the behaviours that are off.
        /// </summary>
        static void Show(Transform t, string indent)
        {
            GameObject o = t.gameObject;
            // An inactive object is skipped together with everything below it.
            if (!o.activeSelf)
            {
                return;
            }
            string line = indent + o.name;
            // A position is printed only when the local position is nonzero, and it is the world
            // position that is shown.
            line += t.localPosition.magnitude > 0 ? " at " + t.position : "";
            line += o.GetComponent<Text>() is Text text ? " \"" + text.text + "\"" : "";
            line += o.GetComponent<Slider>() is Slider slider ? " value " + slider.value : "";
            line += o.GetComponent<Button>() is Button button ? (button.interactable ? " [button]" : " [button off]") : "";
            line += o.GetComponent<Image>() is Image image ? " image " + (image.overrideSprite?.name ?? "none") : "";
            line += o.GetComponent<Animator>() is Animator animator ? " throw " + animator.GetInteger("throw") : "";
            line += o.GetComponent<CanvasGroup>() is CanvasGroup group ? " alpha " + group.alpha : "";
            // Each behaviour that is switched off is listed by its type name, so a disabled script
            // shows up even though it prints nothing of its own.
            line += string.Concat(o.components.OfType<Behaviour>().Where(b => !b.enabled).Select(b => " [" + b.GetType().Name + " off]"));
            Console.WriteLine(line);
            for (int i = 0; i < t.childCount; i++)
            {
                Show(t.GetChild(i), indent + "  ");
            }
        }
    }
}
