// The start: registers the scenes, loads the one named, seeds Random, then runs the player's
// commands from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;

public static class Program
{
    /// <summary>
    /// With no scene name, or one Engine.Scenes does not contain, it prints the registered names
    /// and returns exit code 1 without loading anything. A second argument is the Random seed and
    /// defaults to 1.
    /// </summary>
    public static int Main(string[] args)
    {
        // Register must come before the Contains check, because the scene list it checks is filled
        // by these registrations.
        Scenes.Register();
        if (args.Length == 0 || !Engine.Scenes.Contains(args[0]))
        {
            Console.WriteLine("scenes: " + string.Join(" ", Engine.Scenes));
            return 1;
        }
        // The seed is set before Load, so any Random draws made while the scene loads already
        // follow it. The same seed and the same commands then replay the same way.
        UnityEngine.Random.InitState(args.Length > 1 ? int.Parse(args[1]) : 1);
        Engine.Load(args[0]);
        Run(Console.In);
        return 0;
    }

    /// <summary>Runs the commands until quit or the end of input; the application then quits.</summary>
    public static void Run(TextReader input)
    {
        for (string line; (line = input.ReadLine()) != null;)
        {
            // Text after the first # is dropped. The rest is split on whitespace (a null separator
            // array) with empty entries removed, so "  run 5  # wait" gives ["run", "5"]. Blank
            // and comment-only lines are skipped.
            string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            // Both quit and the end of input leave the loop and reach Engine.Quit.
            if (w[0] == "quit") break;
            Command(w);
        }
        Engine.Quit();
    }

    /// <summary>
    /// InvariantCulture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static void Command(string[] w)
    {
        switch (w[0])
        {
            case "run": Engine.Run(int.Parse(w[1])); return;
            case "key": Input.SetKeyDown(w[1]); return;
            case "axis": Input.SetAxis(w[1], F(w[2])); return;
            case "stick": ETCInput.SetAxis(w[1], F(w[2])); return;
            case "button": ETCInput.Press(w[1]); return;
            case "touch": EasyTouch.Touch(F(w[1]), F(w[2])); return;
            case "drag": EasyTouch.Drag(F(w[1]), F(w[2])); return;
            case "release": EasyTouch.Release(); return;
        }
        // The object is looked up before the command name is checked. An unknown command is
        // reported first, even when the name is also missing.
        GameObject g = w.Length > 1 ? Engine.Find(w[1]) : null;
        if (w[0] != "press" && w[0] != "send" && w[0] != "show")
        {
            Console.WriteLine("unknown command: " + w[0]);
            return;
        }
        // This covers both a missing second word and a name that Find does not resolve.
        if (g == null)
        {
            Console.WriteLine("no object named " + (w.Length > 1 ? w[1] : "") + " here");
            return;
        }
        switch (w[0])
        {
            // Sends pointer down, then pointer up, to every handler on the object. A Button's
            // onClick runs only if it is interactable and active; exceptions go to Engine.Report
            // and do not end the run.
            case "press":
                try
                {
                    var data = new PointerEventData();
                    foreach (var h in g.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                    foreach (var h in g.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
                    Button b = g.GetComponent<Button>();
                    if (b != null && b.interactable && b.isActiveAndEnabled) b.onClick.Invoke();
                }
                catch (Exception e) { Engine.Report(e); }
                return;
            case "send":
                // A fourth word is passed to the method as a single string argument.
                if (w.Length > 3) g.SendMessage(w[2], w[3]);
                else g.SendMessage(w[2]);
                return;
            case "show":
                Text t = g.GetComponent<Text>();
                TextMesh m = g.GetComponent<TextMesh>();
                // Prints UI Text first, then TextMesh, and falls back to the world position when
                // the object has neither.
                Console.WriteLine(w[1] + ": " + (t != null ? t.text : m != null ? m.text : g.transform.position.ToString()));
                return;
        }
    }
}
