// Runs the start (example/) as a user does: in its own process, on a fresh device (GAME_DATA), optionally against
// the web-server stand-in (stubs/server) on a free port of 127.0.0.1, with the commands on standard input.
// The app keeps its state in statics, so each run is a new process, as each start of the app is.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

public sealed class StartRun : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "start-run-" + Guid.NewGuid().ToString("N"));
    public string Server;
    // More of the device's environment (e.g. GAME_CLIENTS) for the start.
    public readonly Dictionary<string, string> Env = new Dictionary<string, string>();
    Process server;

    public StartRun(bool withServer = false)
    {
        Directory.CreateDirectory(Data);
        if (!withServer) return;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = Start("Server.dll", port.ToString(), null);
        string line;
        while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
        server.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
        Server = "http://127.0.0.1:" + port;
    }

    // The device's PlayerPrefs file, and a path under its persistentDataPath.
    public string Prefs()
    {
        return File.ReadAllText(Path.Combine(Data, "playerprefs.json"));
    }

    public string Local(string path)
    {
        return Path.Combine(Data, "files", path);
    }

    // The start's output for these commands (one a line); the run ends at the end of input.
    public string Run(string commands, string scene = null)
    {
        using (Process p = Start("Example.dll", scene, Server))
        {
            var output = p.StandardOutput.ReadToEndAsync();
            p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
            p.StandardInput.Close();
            if (!p.WaitForExit(120000)) p.Kill();
            return output.Result;
        }
    }

    // The start kept running for a test that acts on what the screen shows, as a user does: each Do runs a batch of
    // commands and returns their output once they have run (a `tree` of no object marks the batch's end).
    public Session Open(string scene = null)
    {
        return new Session(Start("Example.dll", scene, Server));
    }

    public sealed class Session : IDisposable
    {
        const string End = "[host] no active object 'end-of-batch'";
        readonly Process p;

        internal Session(Process p) { this.p = p; }

        public string Do(string commands)
        {
            p.StandardInput.Write(commands.Replace("; ", "\n") + "\ntree end-of-batch\n");
            p.StandardInput.Flush();
            System.Text.StringBuilder output = new System.Text.StringBuilder();
            string line;
            while ((line = p.StandardOutput.ReadLine()) != null && line != End) output.Append(line).Append('\n');
            return output.ToString();
        }

        public void Dispose()
        {
            p.StandardInput.Close();
            if (!p.WaitForExit(120000)) p.Kill();
            p.Dispose();
        }
    }

    Session live;

    // Plays the start step by step in one session (the scene: the first step's), as a user who reads the screen
    // before the next step.
    public string Step(string commands, string scene = null)
    {
        if (live == null) live = Open(scene);
        return live.Do(commands);
    }

    Process Start(string dll, string arg, string gameServer)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\"" + (arg == null ? "" : " " + arg))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.Environment["GAME_DATA"] = Data;
        info.Environment.Remove("GAME_PLATFORM");
        if (gameServer == null) info.Environment.Remove("GAME_SERVER");
        else info.Environment["GAME_SERVER"] = gameServer;
        foreach (var e in Env) info.Environment[e.Key] = e.Value;
        return Process.Start(info);
    }

    public void Dispose()
    {
        if (live != null) live.Dispose();
        if (server != null && !server.HasExited) server.Kill();
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
