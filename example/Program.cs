// The start: does Unity's part and no more. Boots the first scene (default: the app's start scene), then reads
// commands from standard input, one a line; frames run only through `wait` and a few after each command.
//   wait SECONDS | tap PATH (or X,Y: a point of the screen) | press PATH SECONDS | key KEYCODE | type PATH TEXT |
//   drag PATH DX DY | aim PATH [TEXT] | turn DEGREES | track NAME | lose NAME | send OBJECT METHOD ARG | tree [PATH] | quit
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.StandIn;

public static class Program
{
    const int FramesAfterCommand = 3;

    public static int Main(string[] args)
    {
        Scenes.Install();
        Player.Boot(args.Length > 0 ? args[0] : Scenes.Start);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (!Run(line)) break;
        }
        Player.Quit();
        return 0;
    }

    static bool Run(string line)
    {
        int sp = line.IndexOf(' ');
        string cmd = sp < 0 ? line : line.Substring(0, sp);
        string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        switch (cmd)
        {
            case "quit":
                return false;
            case "wait":
                float seconds;
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Player.Wait(seconds);
                else Console.WriteLine("usage: wait SECONDS");
                return true;
            case "tree":
                Console.Write(Player.Tree(rest.Length > 0 ? rest : null));
                return true;
            case "tap":
                Player.Tap(rest);
                break;
            case "press":
                {
                    // PATH may hold spaces: SECONDS is the last word.
                    int last = rest.LastIndexOf(' ');
                    float held;
                    if (last < 0 || !float.TryParse(rest.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out held))
                        Console.WriteLine("usage: press PATH SECONDS");
                    else Player.Press(rest.Substring(0, last), held);
                }
                break;
            case "drag":
                {
                    // PATH may hold spaces: DX and DY are the last two words.
                    string[] w = rest.Split(' ');
                    float dx = 0f, dy = 0f;
                    if (w.Length < 3 || !float.TryParse(w[w.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
                        || !float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
                        Console.WriteLine("usage: drag PATH DX DY");
                    else Player.Drag(string.Join(" ", w, 0, w.Length - 2), dx, dy, 0.5f);
                }
                break;
            case "key":
                Player.Key(rest);
                break;
            case "turn":
                float degrees;
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out degrees)) Player.Turn(degrees);
                else Console.WriteLine("usage: turn DEGREES");
                return true;
            case "type":
            case "aim":
                {
                    // PATH may hold spaces: the text is what follows the longest prefix that names an active object.
                    int split = -1;
                    for (int i = rest.Length; i > 0; i--)
                        if ((i == rest.Length || rest[i] == ' ') && Player.Find(rest.Substring(0, i)) != null) { split = i; break; }
                    string text = split < rest.Length ? rest.Substring(split + 1) : "";
                    if (split < 0) Console.WriteLine("[host] no active object in '" + rest + "'");
                    else if (cmd == "type") Player.Type(rest.Substring(0, split), text);
                    else Player.Aim(rest.Substring(0, split), text.Length > 0 ? text : null);
                }
                break;
            case "track":
                Vuforia.TrackerStandIn.Track(rest);
                break;
            case "lose":
                Vuforia.TrackerStandIn.Lose(rest);
                break;
            case "send":
                {
                    string[] p = rest.Split(new[] { ' ' }, 3);
                    if (p.Length < 2) Console.WriteLine("usage: send OBJECT METHOD ARG");
                    else Player.Send(p[0], p[1], p.Length > 2 ? p[2] : "");
                }
                break;
            default:
                Console.WriteLine("unknown command: " + cmd);
                return true;
        }
        Player.Frames(FramesAfterCommand);
        return true;
    }
}
