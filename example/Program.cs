// The example: does the engine's part. It loads the splash scene, then reads a player's commands
// from standard input, one a line, and steps the game for them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Help = "commands: wait SECONDS | click NAME | tap | escape | pause | resume | show | prefs | help";

    public static void Main()
    {
        Host.SceneBuilder = Scenes.Build;
        Host.LoadScene("Splash");
        Console.WriteLine(Help);
        string line;
        // The loop stops at the end of input, or as soon as a step sets Host.QuitRequested, so
        // commands after a quit are never read.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // A count of two keeps everything after the first word as one argument, so a name with
            // spaces such as Main Camera reaches Click whole.
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are dropped before the echo, so a command file
            // can carry its own notes.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0].ToLowerInvariant())
            {
                // Parsed with the invariant culture, so 1.5 means a second and a half on any
                // locale; text that does not parse throws out of Main and ends the program.
                case "wait": Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                // Click steps a frame whether or not it hit; false means no active object had that
                // name, or the one found had neither an enabled collider nor a UI Button.
                case "click": if (!Host.Click(arg)) Console.WriteLine("Nothing to click named " + arg); break;
                case "tap": Host.Tap(); break;
                case "escape": Host.Press(KeyCode.Escape); break;
                case "pause": Host.ApplicationPause(true); break;
                case "resume": Host.ApplicationPause(false); break;
                case "show": Show(); break;
                case "prefs":
                    foreach (var kv in PlayerPrefs.All) Console.WriteLine($"{kv.Key} = {kv.Value}");
                    break;
                default: Console.WriteLine(Help); break;
            }
        }
        // Tells a quit by the game apart from the input simply running out.
        if (Host.QuitRequested) Console.WriteLine("The game quit.");
    }

    static void Show()
    {
        Console.WriteLine($"scene {Host.SceneName}, time {Time.time:0.00} s");
        // Roots leaves out inactive objects and the recursion skips inactive children, so hidden
        // screens and the prefab holder are not printed.
        foreach (var root in Host.Roots.ToList()) Show(root.transform, 1);
    }

    static void Show(Transform t, int depth)
    {
        var go = t.gameObject;
        var p = t.position;
        var line = $"{new string(' ', 2 * depth)}{go.name} ({p.x:0.##}, {p.y:0.##})";
        var sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.enabled && sr.sprite != null) line += $" sprite={sr.sprite.name}";
        // The colour is printed only when some channel is below 1, that is when it differs from
        // the plain white the renderer starts with.
        if (sr != null && sr.enabled && (sr.color.r < 1 || sr.color.g < 1 || sr.color.b < 1 || sr.color.a < 1)) line += $" color={sr.color}";
        var text = go.GetComponent<Text>()?.text ?? go.GetComponent<EffectManager>()?.Text;
        if (!string.IsNullOrEmpty(text)) line += " text=\"" + text.Replace("\n", "\\n") + "\"";
        // Without an EffectManager the null-conditional gives null and the comparison is false;
        // with one, playing holds the index given to the last PlayAnimation, or -1 after a reset.
        if (go.GetComponent<EffectManager>()?.playing >= 0) line += " (text effect playing)";
        if (go.GetComponent<Animator>()?.lastTrigger is string trigger) line += " trigger=" + trigger;
        if (go.GetComponent<AudioSource>() is AudioSource a)
            line += $" clip={a.clip?.name} {(a.enabled && a.isPlaying ? "playing" : "silent")} volume={a.volume} pitch={a.pitch}";
        Console.WriteLine(line);
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) Show(child, depth + 1);
    }
}
