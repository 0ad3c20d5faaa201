using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game keeps static state (the event hub, Instance fields, saved data): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins with the saved data wiped, loads the example's scenes and drives them with the
/// example's commands, reading what they print.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter console = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(console);
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    /// Loads the scene as the player does: built, woken and started in one frame.
    protected string Load(string scene) => Capture(() =>
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
    });

    /// Runs the commands and returns what they printed.
    protected string Run(params string[] commands) => Capture(() =>
    {
        foreach (string command in commands) Commands.Run(command);
    });

    protected string Capture(Action action)
    {
        int start = console.GetStringBuilder().Length;
        action();
        return console.ToString().Substring(start);
    }

    /// "cell_3/Bg": the active object cell_3, then its children by name, active or not.
    protected static GameObject Obj(string path)
    {
        string[] names = path.Split('/');
        Transform t = Commands.Find(names[0]).transform;
        for (int n = 1; n < names.Length; n++)
        {
            int i = 0;
            while (t.GetChild(i).name != names[n]) i++;
            t = t.GetChild(i);
        }
        return t.gameObject;
    }

    protected static string TextOf(string path) => Obj(path).GetComponent<Text>().text;
    protected static string SpriteOf(string path) => Obj(path).GetComponent<Image>().sprite?.name;
    protected static string AnimOf(string path) => Obj(path).GetComponent<Animator>().currentState;
    protected static bool Active(string path) => Obj(path).activeSelf;
}
