// Each test starts the game afresh in a scene built by host/, with its own PlayerPrefs file,
// and drives it with the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly GameHost Host = new GameHost();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "moorabaraba-test-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Environment.SetEnvironmentVariable("FB_USER", null);
        PlayerPrefs.Reload();
    }

    public void Dispose() { File.Delete(prefs); }

    protected void Start(string scene) { Host.Start(scene); }

    /// <summary>Runs each command; a command the host refuses fails the test.</summary>
    protected void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            string said = Host.Run(c);
            Assert.True(said == "", c + ": " + said);
        }
    }

    protected string Screen { get { return Host.Show(); } }
    protected string[] Lines { get { return Screen.Split('\n'); } }
    protected bool Shows(string line) { return Lines.Contains(line); }
    protected static GameObject Find(string name) { return Engine.Find(name, activeOnly: false, indexes: true); }
}
