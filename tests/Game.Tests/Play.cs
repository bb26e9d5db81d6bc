using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a test from a clean save: loads the level, or a scene built by the test.</summary>
public static class Play
{
    public static void Level()
    {
        Scene(global::Level.Build);
    }

    public static void Scene(Action build)
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        UnityEngine.Random.InitState(1);
        Host.Register("Test", build);
        Host.Load("Test");
    }

    public static T Named<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static void Hold(string button, float seconds)
    {
        GameObject b = GameObject.Find(button);
        Host.Press(b);
        Host.Run(seconds);
        Host.Release(b);
    }

    /// <summary>The active copies of a prefab, oldest first.</summary>
    public static List<GameObject> All(string name)
    {
        var all = new List<GameObject>();
        for (GameObject g; (g = GameObject.Find(name + "(Clone)")) != null; g.name = "")
        {
            all.Add(g);
        }
        all.ForEach(g => g.name = name + "(Clone)");
        return all;
    }
}
