using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the game on typed lines: NAME presses a button for one frame, NAME=V holds an axis at V and
/// "wait S" runs S seconds of game time. A status line follows each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Console.WriteLine(Scenes.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            string[] axis = line.Split('=');
            int frames = 1;
            if (line.StartsWith("wait "))
            {
                frames = Math.Max(1, (int)Math.Round(float.Parse(line.Substring(5), CultureInfo.InvariantCulture) / Time.deltaTime));
            }
            else if (axis.Length == 2)
            {
                Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
            }
            else if (line != "")
            {
                Input.Press(line);
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
            Console.WriteLine(Scenes.Status());
        }
    }
}
