// Runs the start (example/) as a user does: in its own process, on a fresh device (GAME_DATA), optionally against
// the web-server stand-in (stubs/server) on a free port of 127.0.0.1, with the commands on standard input.
// The app keeps its state in statics, so each run is a new process, as each start of the app is.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

public sealed class StartRun : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "start-run-" + Guid.NewGuid().ToString("N"));
    public string Server;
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

    Process live;

    // Plays the start step by step, as a user who reads the screen before the next step (the scene: the first
    // step's): returns what these commands print, up to the line that a `tree` of no object prints after them.
    public string Step(string commands, string scene = null)
    {
        if (live == null) live = Start("Example.dll", scene, Server);
        live.StandardInput.Write(commands.Replace("; ", "\n") + "\ntree ~\n");
        live.StandardInput.Flush();
        var output = new System.Text.StringBuilder();
        while (true)
        {
            var line = live.StandardOutput.ReadLineAsync();
            if (!line.Wait(120000)) live.Kill();
            if (line.Result == null || line.Result == "[host] no active object '~'") return output.ToString();
            output.Append(line.Result).Append('\n');
        }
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
        return Process.Start(info);
    }

    public void Dispose()
    {
        if (live != null && !live.HasExited) live.Kill();
        if (server != null && !server.HasExited) server.Kill();
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
