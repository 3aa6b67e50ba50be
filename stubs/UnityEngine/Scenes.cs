// A plain stand-in for Unity's engine API: scenes in build order, built by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex { get; internal set; }
}

public static class SceneManager
{
    private static readonly Dictionary<int, Action> builders = new();
    private static int active = -1, pending = -1;

    // The host registers what builds the scene at a build index.
    public static void AddScene(int buildIndex, Action build) => builders[buildIndex] = build;

    public static Scene GetActiveScene() => new Scene { buildIndex = active };

    // Loads at the frame's end.
    public static void LoadScene(int sceneBuildIndex)
    {
        if (builders.ContainsKey(sceneBuildIndex))
        {
            pending = sceneBuildIndex;
        }
        else
        {
            Debug.Log($"Scene with build index {sceneBuildIndex} couldn't be loaded: it is not in the build settings");
        }
    }

    internal static void LoadPending()
    {
        if (pending < 0)
        {
            return;
        }
        active = pending;
        pending = -1;
        Engine.scene.ForEach(found => found.inScene = false);
        Engine.scene.Clear();
        builders[active]();
    }
}
