// A plain stand-in for Unity's engine API: player loop, time, input, camera, sound, log; host members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

// The host's side: the scene's objects, and one frame of Time.deltaTime at a time.
public static class Engine
{
    public static readonly List<GameObject> scene = new();
    internal static (ParticleSystem system, GameObject struck) collision;
    private static readonly List<Routine> routines = new();
    private static readonly List<(GameObject target, int frame)> destroys = new();
    private static readonly List<(ParticleSystem system, GameObject struck)> hits = new();
    private static readonly HashSet<MonoBehaviour> started = new();

    private class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public int frame;
        public bool invoke;
    }

    // Takes an object and its children out of the scene, to be used as a prefab.
    public static GameObject Prefab(GameObject prefab)
    {
        Place(prefab, false);
        return prefab;
    }

    // The particles of system struck an object: sent at the next frame, after FixedUpdate.
    public static void Hit(ParticleSystem system, GameObject struck) => hits.Add((system, struck));

    public static void Frame()
    {
        Time.frameCount++;
        List<MonoBehaviour> scripts = scene.Where(found => found.activeSelf).SelectMany(Scripts).ToList();
        foreach (MonoBehaviour script in scripts.Where(script => started.Add(script)))
        {
            Call(script, "Start");
        }
        Send(scripts, "FixedUpdate");
        foreach ((ParticleSystem system, GameObject struck) hit in hits)
        {
            collision = hit;
            Send(Scripts(hit.system.gameObject), "OnParticleCollision", hit.struck);
            Send(Scripts(hit.struck), "OnParticleCollision", hit.system.gameObject);
        }
        hits.Clear();
        collision = default;
        Send(scripts, "Update");
        routines.RemoveAll(routine => !routine.owner.gameObject.inScene);
        foreach (Routine routine in routines.Where(routine => routine.frame <= Time.frameCount).ToList())
        {
            Resume(routine);
        }
        foreach ((GameObject target, int frame) destroy in destroys.Where(destroy => destroy.frame <= Time.frameCount).ToList())
        {
            destroys.Remove(destroy);
            Place(destroy.target, false);
        }
        SceneManager.LoadPending();
        Input.EndFrame();
    }

    private static IEnumerable<MonoBehaviour> Scripts(GameObject owner) => owner.components.OfType<MonoBehaviour>();

    // Puts an object and its children into the scene, or takes them out.
    internal static void Place(GameObject placed, bool inScene)
    {
        placed.inScene = inScene;
        scene.Remove(placed);
        if (inScene)
        {
            scene.Add(placed);
        }
        foreach (Transform child in placed.transform)
        {
            Place(child.gameObject, inScene);
        }
    }

    internal static void Destroy(GameObject target, float t) => destroys.Add((target, Time.frameCount + Frames(t)));

    // Runs a coroutine, or an Invoke's delay, at once up to its first yield.
    internal static void Run(MonoBehaviour owner, IEnumerator body, bool invoke = false)
    {
        Routine routine = new Routine { owner = owner, body = body, invoke = invoke };
        routines.Add(routine);
        Resume(routine);
    }

    // Stops the owner's coroutines; its Invoke delays go on, as in Unity.
    internal static void Stop(MonoBehaviour owner) => routines.RemoveAll(routine => routine.owner == owner && !routine.invoke);

    // Calls a script's method by name, as Unity does, if the script has it.
    internal static object Call(MonoBehaviour script, string method, params object[] args)
    {
        MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return Try(script, method, () => info?.Invoke(script, args));
    }

    // A script that throws is logged and the frame goes on.
    private static object Try(MonoBehaviour script, string method, Func<object> action)
    {
        try
        {
            return action();
        }
        catch (Exception e)
        {
            e = e is TargetInvocationException ? e.InnerException : e;
            Console.WriteLine($"{script.gameObject.name}: {script.GetType().Name}.{method} threw {e.GetType().Name}: {e.Message}");
            return null;
        }
    }

    private static void Send(IEnumerable<MonoBehaviour> scripts, string method, params object[] args) => scripts.ToList().ForEach(script => Call(script, method, args));

    private static void Resume(Routine routine)
    {
        if (Try(routine.owner, "coroutine", () => routine.body.MoveNext()) is not true)
        {
            routines.Remove(routine);
            return;
        }
        WaitForSeconds wait = routine.body.Current as WaitForSeconds;
        routine.frame = Time.frameCount + Math.Max(1, Frames(wait == null ? 0f : wait.seconds));
    }

    private static int Frames(float seconds) => (int)Math.Ceiling(seconds / Time.deltaTime - 0.001f);
}

public static class Time
{
    public static int frameCount { get; internal set; }

    public static float deltaTime => 0.02f;

    public static float time => frameCount * deltaTime;
}

public enum KeyCode
{
    Escape = 27,
    Space = 32,
    Mouse0 = 323,
    Mouse1 = 324,
}

public static class Input
{
    public static Vector3 mousePosition;
    private static readonly HashSet<KeyCode> held = new(), down = new(), up = new();

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    public static bool GetKeyUp(KeyCode key) => up.Contains(key);

    public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

    public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

    public static void Press(KeyCode key)
    {
        if (held.Add(key))
        {
            down.Add(key);
        }
    }

    public static void Release(KeyCode key)
    {
        if (held.Remove(key))
        {
            up.Add(key);
        }
    }

    internal static void EndFrame()
    {
        down.Clear();
        up.Clear();
    }
}

// Orthographic on an 800x600 screen, 100 pixels to a world unit, the screen's centre at the camera.
public class Camera : Component
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 point) => transform.position + new Vector3((point.x - 400f) / 100f, (point.y - 300f) / 100f, point.z);

    public Vector3 WorldToScreenPoint(Vector3 point)
    {
        Vector3 offset = point - transform.position;
        return new Vector3(offset.x * 100f + 400f, offset.y * 100f + 300f, offset.z);
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool hasQuit;

    public static void Quit()
    {
        Console.WriteLine("the game quits");
        hasQuit = true;
    }
}

public class YieldInstruction
{
}

public class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public class SerializeField : Attribute
{
}

public class AudioClip : Object
{
}

// Stands in for the sound device: prints what it plays.
public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip)
    {
        Console.WriteLine("plays " + clip.name);
    }
}

public class Rigidbody2D : Component
{
}
