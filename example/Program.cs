using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the Unity player's part: registers the scenes, loads Level_01, runs the frames and reads
/// one command a line until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Application.quitting += () => Environment.Exit(0);
        Scenes.Register();
        SceneManager.LoadScene("Level_01");
        Host.Frame();
        Console.WriteLine(Commands.Usage);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
