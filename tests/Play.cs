// Each test starts the game afresh in a scene built by host/, with its own PlayerPrefs file,
// and drives it with the host's commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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

    /// <summary>Runs the commands and returns what the game logged meanwhile.</summary>
    protected string Logged(params string[] commands)
    {
        var log = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(log);
        try { Do(commands); }
        finally { Console.SetError(stderr); }
        return log.ToString();
    }

    protected string Screen { get { return Host.Show(); } }
    protected string[] Lines { get { return Screen.Split('\n'); } }
    protected bool Shows(string line) { return Lines.Contains(line); }
    protected static GameObject Find(string name) { return Engine.Find(name, activeOnly: false, indexes: true); }
}

/// <summary>The servers stand-in (backend and Photon relay) on a free loopback port, started once
/// for a test class.</summary>
public class Servers : IDisposable
{
    readonly Process process;
    readonly string data = Path.Combine(Path.GetTempPath(), "moorabaraba-servers-" + Guid.NewGuid().ToString("N"));
    /// <summary>The http_proxy and PHOTON_SERVER values that reach it.</summary>
    public readonly string Proxy, Relay;

    public Servers()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);  // a free port (the relay takes the next one)
        free.Start();
        string port = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
        free.Stop();
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Servers.dll"), port, data }) start.ArgumentList.Add(a);
        process = Process.Start(start);
        process.BeginErrorReadLine();
        Proxy = "http://" + process.StandardOutput.ReadLine().Split(' ')[^1];
        Relay = process.StandardOutput.ReadLine().Split(' ')[^1];
    }

    public void Dispose() { process.Kill(); File.Delete(data); }
}
