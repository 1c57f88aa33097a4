// The player: does the host's part. It builds the scenes, runs frames, and turns typed commands into
// button presses, taps, touches, slider moves and marker events (see README.md for the commands).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

public static class Program
{
    public static void Main(string[] args)
    {
        string storage = Environment.GetEnvironmentVariable("GAME_STORAGE");
        Start(args.Length > 0 ? args[0] : "Title", Console.Out, string.IsNullOrEmpty(storage) ? "storage" : storage);
        string line;
        while ((line = Console.In.ReadLine()) != null) Execute(line);
        Stop();
    }

    /// <summary>Starts the app on a scene, as the device or the editor would, and runs its first second.</summary>
    public static void Start(string scene, TextWriter output, string storage)
    {
        EngineHost.Reset(Path.GetFullPath(storage), output);
        Scenes.Register();
        EngineHost.LoadScene(scene);
        EngineHost.RunFrames(EngineHost.FrameRate);
    }

    /// <summary>Quits the app: every object is destroyed.</summary>
    public static void Stop() => EngineHost.Reset(EngineHost.Storage, EngineHost.Out);

    /// <summary>Carries out one command, then runs one second of frames (wait: its own time).</summary>
    public static void Execute(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        int frames = EngineHost.FrameRate;
        try
        {
            switch (w[0])
            {
                case "wait": frames = (int)Math.Round(Float(w[1]) * EngineHost.FrameRate); break;
                case "touch":
                    Input.SetFingers(Enumerable.Range(0, (w.Length - 1) / 2).Select(i => new Vector2(Float(w[1 + 2 * i]), Float(w[2 + 2 * i]))));
                    break;
                case "release": Input.SetFingers(new Vector2[0]); break;
                case "scroll": Input.SetScroll(Float(w[1])); break;
                case "marker": Marker(int.Parse(w[1]), w[2] == "found"); break;
                case "tap":
                    bool numbered = w.Length > 2 && int.TryParse(w.Last(), out int n);
                    Tap(Name(w, numbered ? 1 : 0), numbered ? int.Parse(w.Last()) : 1);
                    break;
                case "click": Click(Name(w, 0)); break;
                case "slider": Find(Name(w, 1)).GetComponent<Slider>().value = Float(w.Last()); break;
                case "show": Show.Print(Find(Name(w, 0))); frames = 0; break;
                default: Call(w[0], w.Skip(1).Select(int.Parse).ToArray()); break;
            }
        }
        catch (Exception e)
        {
            EngineHost.Error(line, e is TargetInvocationException t ? t.InnerException : e);
        }
        EngineHost.RunFrames(frames);
    }

    /// <summary>The object name: the words after the command, less the last `skip` of them.</summary>
    static string Name(string[] w, int skip) => string.Join(" ", w.Skip(1).Take(w.Length - 1 - skip));

    static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>A scene object by name or path, active ones first.</summary>
    public static GameObject Find(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g != null) return g;
        string[] path = name.Split('/');
        return EngineHost.SceneObjects().FirstOrDefault(o => o.name == path.Last() && PathOf(o).EndsWith(name))
            ?? throw new ArgumentException("no object " + name);
    }

    static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

    static void Tap(string name, int n)
    {
        GameObject g = EngineHost.SceneObjects().Where(o => o.name == name && o.activeInHierarchy).ElementAtOrDefault(n - 1)
            ?? throw new ArgumentException("no active object " + name + " " + n);
        EventTrigger trigger = g.GetComponent<EventTrigger>();
        trigger?.Raise(EventTriggerType.PointerDown);
        trigger?.Raise(EventTriggerType.PointerUp);
        trigger?.Raise(EventTriggerType.PointerClick);
    }

    static void Click(string name)
    {
        Button button = Find(name).GetComponent<Button>();
        if (button.interactable) button.onClick.Invoke();
        else EngineHost.Print("[player] " + name + " is not interactable");
    }

    static void Marker(int n, bool found)
    {
        TrackableBehaviour marker = Find("ImageTarget" + n).GetComponent<TrackableBehaviour>();
        marker.OnTrackerUpdate(found ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
    }

    /// <summary>A button wired to a public method: called on the first active component that has it.</summary>
    static void Call(string method, int[] args)
    {
        foreach (MonoBehaviour b in EngineHost.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()))
        {
            MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length && x.GetParameters().All(p => p.ParameterType == typeof(int)));
            if (m != null) { m.Invoke(b, args.Cast<object>().ToArray()); return; }
        }
        throw new ArgumentException("no command or button method " + method);
    }
}
