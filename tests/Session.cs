// Drives the player in-process: starts it on a scene with a storage folder of its own, runs commands as
// typed, and reads what it printed and the scene's objects.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Session : IDisposable
{
    readonly StringWriter output = new StringWriter();
    public string Storage { get; }

    public Session(string scene = "Title", string storage = null)
    {
        Storage = storage ?? Directory.CreateTempSubdirectory("viewer").FullName;
        Program.Start(scene, output, Storage);
    }

    /// <summary>Starts on the title, taps it, then runs the commands in the top menu.</summary>
    public static Session FromMenu(params string[] commands)
    {
        var s = new Session();
        s.Do("OnClick");
        s.Do(commands);
        return s;
    }

    /// <summary>Runs the commands; returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string c in commands) Program.Execute(c);
        return output.ToString().Substring(start);
    }

    /// <summary>Quits the app and starts it again on the same storage.</summary>
    public Session Restart(string scene = "Title")
    {
        Program.Stop();
        return new Session(scene, Storage);
    }

    public GameObject Obj(string path) => Program.Find(path);
    public T Get<T>(string path) => Obj(path).GetComponent<T>();
    public string Text(string path) => Get<Text>(path).text;
    public bool Shown(string path) => Obj(path).activeInHierarchy;
    public GameSystemController Gs => Get<GameSystemController>("GameSystemController");
    public AudioSource Sound => Get<AudioSource>("soundTop");
    public int Count(string name) => EngineHost.SceneObjects().Count(g => g.name == name);

    public static int Times(string text, string part) => text.Split(part).Length - 1;

    public void Dispose() => Program.Stop();
}
