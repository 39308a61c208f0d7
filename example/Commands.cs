// The start's commands, one a line (README lists them). Tests run the game through them too.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns each script line into one engine action: loading a scene, running frames or seconds,
/// sending simulated keys and pointer events, calling a public method on a live component, or
/// printing prefs and object state. Input commands advance one frame after acting, so the game has
/// handled the event before the next line runs. Exceptions thrown inside a reflected call come back
/// wrapped; Run prints the inner one and adds it to EngineHost.Exceptions. Malformed lines only
/// print a message. Press picks a type and method by name, matches an overload by argument count,
/// converts each argument through Arg, and Invoke starts any IEnumerator the call returns as a
/// coroutine.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Parsing and printing with the invariant culture makes "0.5" read and write the same whatever
    /// the machine's locale.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    /// <summary>Runs one command line; false after quit.</summary>
    public static bool Run(string line)
    {
        // The split stops at three fields, so "press A.B x y z" gives "press", "A.B" and "x y z",
        // and the last field keeps its inner spaces for Press to split again. RemoveEmptyEntries
        // collapses runs of spaces between the first fields.
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Empty lines and lines whose first word starts with # do nothing and keep the script
        // running.
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return true;
        }
        // A missing field makes w[1] or w[2] throw IndexOutOfRangeException, which the second
        // catch reports as a bad command.
        try
        {
            switch (w[0])
            {
                case "load":
                    // An all-digit argument loads by build index, as in "load 3"; anything else
                    // loads by scene name.
                    if (int.TryParse(w[1], out int index))
                        SceneManager.LoadScene(index);
                    else
                        SceneManager.LoadScene(w[1]);
                    // The load happens at the end of this frame; the next is the new scene's first.
                    EngineHost.Frames(2);
                    break;
                case "frames": EngineHost.Frames(int.Parse(w[1])); break;
                // Seconds are parsed invariantly, so "wait 1.5" means one and a half seconds on
                // every locale.
                case "wait": EngineHost.Seconds(float.Parse(w[1], inv)); break;
                // The optional third field is the whole argument text, or null when the line has
                // only two words.
                case "press": Press(w[1], w.Length > 2 ? w[2] : null); EngineHost.Frame(); break;
                // Joining the remaining fields lets object names contain spaces.
                case "select": Selected(string.Join(" ", w.Skip(1))); EngineHost.Frame(); break;
                // The key name is matched case-insensitively, so "key escape" gives
                // KeyCode.Escape; an unknown name throws ArgumentException and is reported as a
                // bad command.
                case "key": Input.HostKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); EngineHost.Frame(); break;
                case "down": Input.HostPointerDown(F(w[1]), F(w[2])); EngineHost.Frame(); break;
                case "move": Input.HostPointerMove(F(w[1]), F(w[2])); EngineHost.Frame(); break;
                case "up": Input.HostPointerUp(); EngineHost.Frame(); break;
                // A tap is a press frame followed by a release frame, so the game sees the two
                // phases in separate frames.
                case "tap":
                    Input.HostPointerDown(F(w[1]), F(w[2]));
                    EngineHost.Frame();
                    Input.HostPointerUp();
                    EngineHost.Frame();
                    break;
                // Pausing advances no frame; resuming runs one so the game notices the change.
                case "pause": EngineHost.Pause(true); break;
                case "resume": EngineHost.Pause(false); EngineHost.Frame(); break;
                case "prefs":
                    // Sorting by ordinal key gives the same listing order on every run.
                    foreach (var p in EngineHost.Prefs().OrderBy(p => p.Key, StringComparer.Ordinal))
                        Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, inv));
                    break;
                case "show": Show(string.Join(" ", w.Skip(1))); break;
                // Returning false ends Program's read loop, after one last frame has let the quit
                // take effect.
                case "quit": Application.Quit(); EngineHost.Frame(); return false;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (TargetInvocationException e)
        {
            // Failures inside a reflected call arrive wrapped; the game's own exception is printed
            // and kept in EngineHost.Exceptions.
            Console.WriteLine("[Exception] " + e.InnerException);
            EngineHost.Exceptions.Add(e.InnerException);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is OverflowException)
        {
            // Only parse, missing-field and argument errors are caught here; any other exception
            // type leaves Run.
            Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
        }
        // Every line except quit returns true, including lines that failed.
        return true;
    }

    static float F(string s) => float.Parse(s, inv);

    static void Selected(string name)
    {
        // SetSelectedGameObject goes through EventSystem.current, so an EventSystem is created
        // first when the scene has none.
        if (EventSystem.current == null)
            new GameObject("EventSystem").AddComponent<EventSystem>();
        EventSystem.current.SetSelectedGameObject(EngineHost.Find(name));
    }

    /// <summary>Calls a public method of the active component of a type, as a button's onClick does.</summary>
    public static void Press(string target, string arg)
    {
        // Splitting at the last dot keeps any earlier dots in the type name. A target with no dot
        // gives -1, and Substring throws ArgumentOutOfRangeException, which Run reports as a bad
        // command.
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        // The game's assembly, the one that defines LivingRoom, is searched first; if the type
        // isn't there, the name is retried with a "UnityEngine." prefix in GameObject's assembly.
        Type type = typeof(LivingRoom).Assembly.GetType(typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + typeName);
        Component component = type == null ? null : (Component)EngineHost.FindActive(type);
        if (component == null)
        {
            Console.WriteLine("no active " + typeName);
            return;
        }
        // Several ARGs, split at spaces, go to a method with that many parameters; the last takes the rest of the line.
        foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(m => m.Name == methodName))
        {
            ParameterInfo[] ps = method.GetParameters();
            // The argument text is split into as many pieces as the method has parameters, with
            // the last piece taking the rest. For two parameters, "a b c" gives "a" and "b c". A
            // parameterless method still gets a limit of 1, so any argument makes it fail the
            // count check.
            string[] args = arg == null ? new string[0] : arg.Split(' ', Math.Max(ps.Length, 1));
            // An overload is skipped when it has more arguments than parameters, or fewer
            // arguments than required parameters.
            if (args.Length > ps.Length || ps.Count(p => !p.IsOptional) > args.Length)
                continue;
            // Parameters with no argument text take their declared default values.
            object[] values = ps.Select((p, i) => i < args.Length ? Arg(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            // The first overload that passes the count check, in GetMethods order, is the one
            // called.
            Invoke(method, component, values);
            return;
        }
        Console.WriteLine("no method " + target);
    }

    static void Invoke(MethodInfo method, Component component, object[] values)
    {
        // Static methods are called with a null target, so the component only matters for instance
        // methods.
        object result = method.Invoke(method.IsStatic ? null : component, values);
        // An IEnumerator result is started as a coroutine on the component, which must then be a
        // MonoBehaviour.
        if (result is System.Collections.IEnumerator routine)
            ((MonoBehaviour)component).StartCoroutine(routine);
    }

    /// <summary>
    /// Converts one argument by parameter type. Numbers use the invariant culture, enums must match
    /// the member name's case, GameObject and Component parameters are looked up by object name,
    /// and any other type gets the raw string.
    /// </summary>
    static object Arg(string s, Type t)
    {
        if (t == typeof(int)) return int.Parse(s, inv);
        if (t == typeof(float)) return F(s);
        if (t == typeof(bool)) return bool.Parse(s);
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t == typeof(GameObject)) return EngineHost.Find(s);
        if (typeof(Component).IsAssignableFrom(t)) return EngineHost.Find(s).GetComponent(t);
        return s;
    }

    // Looks a component up without the blank one that a placeholder object would add.
    static T One<T>(GameObject go) => go.GetComponents<T>().FirstOrDefault();

    static void Show(string name)
    {
        GameObject go = EngineHost.Find(name);
        if (go == null)
        {
            Console.WriteLine(name + ": not found");
            return;
        }
        Vector3 p = go.transform.position;
        // Only the x and y of the position and the x of the local scale are printed.
        string s = name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at (" + p.x.ToString(inv) + ", " + p.y.ToString(inv) + ") scale " + go.transform.localScale.x.ToString(inv);
        // Each later clause adds a fragment only when the object has that component, so a bare
        // object prints just its state and position.
        if (One<Text>(go) is Text text) s += " text \"" + text.text + "\"";
        if (One<Image>(go) is Image image) s += " image " + (image.sprite == null ? "none" : image.sprite.name) + " fill " + image.fillAmount.ToString(inv);
        // The size printed is the sprite's width in world units, taken from its bounds.
        if (One<SpriteRenderer>(go) is SpriteRenderer sr) s += " sprite " + (sr.sprite == null ? "none" : sr.sprite.name + " size " + sr.sprite.bounds.size.x.ToString(inv));
        if (One<Button>(go) is Button button) s += " button " + (button.interactable ? "interactable" : "locked");
        if (One<Toggle>(go) is Toggle toggle) s += " toggle " + (toggle.isOn ? "on" : "off");
        if (One<Animator>(go) is Animator animator) s += " animator " + animator.HostStateName;
        if (One<AudioSource>(go) is AudioSource audio) s += " audio " + (audio.clip == null ? "none" : audio.clip.name) + (audio.isPlaying ? " playing" : " stopped");
        Console.WriteLine(s);
    }
}
