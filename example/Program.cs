/*
 * Creates a GameObject carrying GameControl, then reads text commands one per line and turns each
 * into an engine call. Run stops at end of input, when the application is quitting, or on quit. A
 * line that fails to parse prints "?" with the line, and reading goes on.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The host: creates the first scene's GameControl, drives the frame loop and hands typed input to the engine.
/// Commands, one a line: frames N | tap X Y | swipe left|right|up|down | key E | click PATH | quit
/// </summary>
public static class Program
{
    public static void Main()
    {
        new GameObject("GameControl").AddComponent<GameControl>();
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        string line;
        while (!Application.isQuitting && (line = input.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines get no reply.
            if (words.Length == 0) continue;
            try
            {
                if (!Command(words, line.Trim())) return;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                // A missing argument, a bad number or an unknown key name lands here.
                Console.WriteLine("? " + line.Trim());
            }
        }
    }

    static bool Command(string[] words, string line)
    {
        switch (words[0])
        {
            case "frames":
                Engine.Frames(int.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "tap":
                Engine.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                return true;
            case "swipe":
                Vector2 center = new Vector2(Screen.width / 2f, Screen.height / 2f);
                // Any other direction word falls into the catch in Run.
                Vector2 dir = words[1] == "left" ? Vector2.left : words[1] == "right" ? Vector2.right : words[1] == "up" ? Vector2.up : words[1] == "down" ? Vector2.down : throw new FormatException();
                // A swipe runs 200 pixels from the screen centre: on a 1080×1920 screen, "swipe
                // up" goes from (540,960) to (540,1160).
                Engine.Swipe(center, center + dir * 200f);
                return true;
            case "key":
                Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                return true;
            case "click":
                // The path is the trimmed rest of the line, so "click Canvas/Start Button" keeps
                // its space.
                Engine.Click(line.Substring(words[0].Length).Trim());
                return true;
            case "quit":
                return false;
            default:
                throw new FormatException();
        }
    }
}
