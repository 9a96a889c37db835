/*
 * Sets up PlayerPrefs and the scene, then lets a background thread queue standard input lines
 * while the main loop alternates between running queued commands and stepping frames. A command's
 * return value holds later commands back for that many seconds, while frames keep running. Drag
 * state is shared between Run and the loop, which moves the pointer and releases the button.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Builds the scene as the engine would load it and runs it in real time, a frame every 20 ms,
/// taking the player's commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.UseFile("playerprefs.txt");
        // TIME_SERVER_URL, when set, replaces the built-in default.
        string url = Environment.GetEnvironmentVariable("TIME_SERVER_URL") ?? "http://127.0.0.1:8090/gettime.php";
        Host.BeginScene();
        GameScene.Build(url);
        Host.EndScene();
        // Start runs only after EndScene, once every object exists.
        GameScene.Start();

        var commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            // CompleteAdding at end of input lets IsCompleted turn true once the queue is drained.
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double nextFrame = 0, waitUntil = 0;
        while (true)
        {
            // Commands run only after the last wait, and commands with no wait run back to back in
            // one pass. After "wait 0.5", the next command waits half a second of frames.
            while (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out string line))
                waitUntil = clock.Elapsed.TotalSeconds + Run(line.Trim());
            // The program ends once input is over, the queue is empty and the last wait is done,
            // so a final wait still plays out.
            if (commands.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil) break;
            double now = clock.Elapsed.TotalSeconds;
            // Sleeping at most 0.02 s keeps new commands from waiting long.
            if (now < nextFrame) { Thread.Sleep(TimeSpan.FromSeconds(Math.Min(nextFrame - now, 0.02))); continue; }
            // drag sets dragFrame to -1, so eleven frames run: the first at dragFrom, then a tenth
            // further each frame, reaching dragTo at dragFrame 9. That step brings it to 10, which
            // releases the button, matching the DragFrames + 1 steps that drag waits.
            if (dragFrame < DragFrames) Input.SetMousePosition(dragFrom.x + (dragTo.x - dragFrom.x) * (dragFrame + 1) / DragFrames, dragFrom.y + (dragTo.y - dragFrom.y) * (dragFrame + 1) / DragFrames);
            Host.Step();
            if (++dragFrame == DragFrames) Input.HoldButton(false);
            // nextFrame grows by a fixed step, so after a late frame the following frames run
            // without sleeping until the loop catches up.
            nextFrame += Time.fixedDeltaTime;
        }
    }

    // A drag: the button held while the pointer moves over DragFrames frames.
    const int DragFrames = 10;
    /// <summary>
    /// Starting at DragFrames means no drag is running. After a drag the counter keeps climbing
    /// past DragFrames, so the release test fires only once.
    /// </summary>
    static int dragFrame = DragFrames;
    static Vector3 dragFrom, dragTo;

    /// <summary>
    /// Invariant culture makes "0.5" parse the same in every locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // Runs one command; answers how long to wait before the next.
    static double Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return 0;
        GameObject target = w.Length > 1 ? Host.Find(w[1]) : null;
        switch (w[0])
        {
            case "wait": return F(w[1]);
            case "show": Console.Write(Host.Show()); return 0;
            case "press":
                // press prefers an active object with that name that carries a UI Button, and
                // otherwise uses whatever Host.Find returned.
                target = Host.Objects.FirstOrDefault(g => g.name == w[1] && g.activeInHierarchy && g.GetComponent<UnityEngine.UI.Button>()) ?? target;
                if (!Host.Press(target)) Console.WriteLine("(" + w[1] + " can't be pressed)");
                return 0;
            case "move":
                if (target) Host.Move(target, new Vector3(F(w[2]), F(w[3]), F(w[4])), w.Length > 5 ? F(w[5]) : (float?)null);
                // move and speed fall through to report a missing object.
                break;
            case "speed":
                if (target && target.GetComponent<Rigidbody>()) target.GetComponent<Rigidbody>().velocity = target.transform.forward * F(w[2]);
                break;
            case "axis": CrossPlatformInputManager.SetAxis(w[1], F(w[2])); return 0;
            case "mouse": Input.SetMousePosition(F(w[1]), F(w[2])); return 0;
            case "click": Input.Click(); return 0;
            // Scroll holds later commands back for two frames.
            case "scroll": Input.SetAxis("Mouse ScrollWheel", F(w[1])); return 2 * Time.fixedDeltaTime;
            case "drag":
                dragFrom = Input.mousePosition;
                dragTo = new Vector3(F(w[1]), F(w[2]), 0);
                dragFrame = -1;
                Input.HoldButton(true);
                return (DragFrames + 1) * Time.fixedDeltaTime;
            case "key": if (w[1] == "back") Input.PressBack(); return 0;
            default: Console.WriteLine("(unknown command: " + line + ")"); return 0;
        }
        if (!target) Console.WriteLine("(no object " + w[1] + ")");
        return 0;
    }
}
