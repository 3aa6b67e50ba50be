/*
 * Reads command lines from the console and drives the stub engine with them. Main registers both
 * scene builders, asks for scene 0 and runs one frame so the title scene exists, then passes each
 * line to Run until input ends or Application.hasQuit is set. Run either sets input state (mouse
 * position, pressed or released keys), advances whole frames, queues a particle hit, or prints the
 * scene tree. Input set by down and up is seen by scripts only when a later wait runs a frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part: loads the title scene, then runs typed commands until the input ends or
// the game quits.
public static class Program
{
    private const string Usage = "commands: mouse X Y, down B, up B (B: left right space escape), wait S, hit NAME WALL, show";

    /// <summary>
    /// Only these four names are accepted; any other key name throws KeyNotFoundException, which
    /// Run reports as a wrong value.
    /// </summary>
    private static readonly Dictionary<string, KeyCode> keys = new()
    {
        ["left"] = KeyCode.Mouse0, ["right"] = KeyCode.Mouse1, ["space"] = KeyCode.Space, ["escape"] = KeyCode.Escape,
    };

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // LoadScene only queues index 0, and this frame's end builds it, so the first command
        // already finds the title objects.
        Engine.Frame();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing word (IndexOutOfRange), a non-numeric value from Number (Format) and an
        // unknown key (KeyNotFound) all end in the usage message below; any other exception is not
        // caught here.
        try
        {
            switch (word.FirstOrDefault())
            {
                case null:
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]), 0f);
                    break;
                case "down":
                    Input.Press(keys[word[1]]);
                    break;
                case "up":
                    Input.Release(keys[word[1]]);
                    break;
                case "wait":
                    // Seconds are turned into frames of deltaTime and rounded, so wait 0.98 runs
                    // 49 frames. The loop also stops as soon as a frame quits the game.
                    for (int frames = (int)Math.Round(Number(word[1]) / Time.deltaTime); frames > 0 && !Application.hasQuit; frames--)
                    {
                        Engine.Frame();
                    }
                    break;
                case "hit":
                    // Find sees only active objects, and a named object without a ParticleSystem
                    // gives null through ?., so both cases get the message below.
                    ParticleSystem system = Find(word[1])?.GetComponent<ParticleSystem>();
                    GameObject struck = Find(word[2]);
                    if (system == null || struck == null)
                    {
                        Console.WriteLine($"no active particle system {word[1]} or object {word[2]}");
                        break;
                    }
                    // The hit is only queued; nothing reaches the scripts until a later wait runs
                    // a frame.
                    Engine.Hit(system, struck);
                    break;
                case "show":
                    // Only roots are taken here, because Show walks each root's children itself.
                    foreach (GameObject root in Engine.scene.Where(found => found.transform.parent == null))
                    {
                        Show(root.transform, "");
                    }
                    break;
                default:
                    Console.WriteLine($"unknown command: {line}; {Usage}");
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is KeyNotFoundException)
        {
            Console.WriteLine($"wrong or missing value: {line}; {Usage}");
        }
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // The newest active object of that name, as a particle strike would find it.
    private static GameObject Find(string name) => Engine.scene.LastOrDefault(found => found.name == name && found.activeSelf);

    private static void Show(Transform transform, string indent)
    {
        GameObject shown = transform.gameObject;
        // The colour comes from an Image if there is one, otherwise from a particle system's start
        // colour; with neither it is null and prints as nothing.
        string color = shown.GetComponent<Image>()?.color.ToString() ?? shown.GetComponent<ParticleSystem>()?.main.startColor.color.ToString();
        Console.WriteLine($"{indent}{shown.name} [{shown.tag}] {transform.position} z {transform.rotation.eulerAngles.z:0} {(shown.activeSelf ? "active" : "inactive")} {color}");
        foreach (Transform child in transform)
        {
            Show(child, indent + "  ");
        }
    }
}
