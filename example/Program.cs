// Starts the app at its Splash scene and plays the host's part: steps frames of 1/30 s and reads
// commands from standard input, one a line (see the README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

public static class Program {
    /// <summary>
    /// One frame lasts 1/30 s, so "wait 0.5" runs Math.Round(0.5 / Frame) = 15 steps.
    /// </summary>
    const float Frame = 1f / 30;

    public static void Main() {
        Scenes.Register();
        // This only marks Splash as pending; the Step below builds it at the end of that frame,
        // and the Splash component's Start runs on the next Step.
        SceneManager.LoadSceneAsync("Splash");
        Engine.Step(Frame);
        string line;
        // The loop ends at the end of input or once Application.Quit has set Running to false.
        while (Engine.Running && (line = Console.ReadLine()) != null) {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var arg = words.Length > 1 ? words[1] : "";
            switch (words[0]) {
                // InvariantCulture makes "0.5" parse whatever the machine's locale. A wait whose
                // argument is not a number fails this guard and falls through to "unknown
                // command".
                case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                    // Running is checked before each step, so a quit during a long wait stops it
                    // at once.
                    for (int i = 0; i < Math.Round(seconds / Frame) && Engine.Running; i++) Engine.Step(Frame);
                    break;
                case "found":
                case "lost":
                    // SetStatus tells the handlers at once without stepping a frame. A
                    // DetectionHandler registers only in its Start, so after a scene load a step
                    // must pass before it hears anything.
                    var marker = GameObject.Find("ImageTarget")?.GetComponent<TrackableBehaviour>();
                    if (marker == null) Console.WriteLine("no marker is tracked in this scene");
                    else marker.SetStatus(words[0] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                    break;
                case "tap":
                    // A tap needs both a handler registered for the running scene and an active
                    // object of that name.
                    if (!Scenes.Buttons.TryGetValue(arg, out var tap)) Console.WriteLine("unknown button: " + arg);
                    else if (GameObject.Find(arg) == null) Console.WriteLine(arg + " is not on the screen");
                    else tap();
                    break;
                // Only escape is known; any other key falls through to "unknown command".
                case "key" when arg == "escape":
                    // Step clears held keys at its end, so the key is down for exactly this one
                    // frame.
                    Engine.Hold(KeyCode.Escape);
                    Engine.Step(Frame);
                    break;
                case "show":
                    Console.WriteLine("screen: " + string.Join(", ", Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.name)));
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }
}
