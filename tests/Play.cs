using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the tests' sessions from the example's scenes, with nothing saved and time running.</summary>
public static class Play
{
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static void Load(string scene, int frames = 1)
    {
        Time.timeScale = 1f;
        Scenes.Register();
        Host.Load(scene);
        Host.Frames(frames);
    }

    /// <summary>Fresh progress on the given level, its game scene loaded and one frame run (or none).</summary>
    public static GameManager Level(int level, int frames = 1)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LevelCurrent", level);
        Load("game", frames);
        return Find<GameManager>("GameManager");
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Puts the object at a place for a frame, then back for a frame.</summary>
    public static void Bump(GameObject g, Vector3 at)
    {
        Vector3 back = g.transform.position;
        g.transform.position = at;
        Host.Frames(1);
        g.transform.position = back;
        Host.Frames(1);
    }
}
