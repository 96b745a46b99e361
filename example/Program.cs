/*
 * Runs the game from the console: typed keys become one frame's input, the engine steps about
 * every 16 ms with the real elapsed time, and each scene load and each change of an object's own
 * shown flag is printed with the song time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: loads the menu, runs about 60 frames a second, hands each typed key to the
/// game for one frame and prints a line for each frame in which objects were shown or hidden.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine("Enter: play, start or restart; Space: pause; W/A/O/L: answer; F/V/G/B: menu panels; Escape: quit");
        Scenes.Register();
        SceneManager.LoadScene((int)EnumScene.menu);
        Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
        Stopwatch watch = Stopwatch.StartNew();
        while (true)
        {
            while (Console.KeyAvailable)
            {
                ConsoleKey key = Console.ReadKey(true).Key;
                if (key == ConsoleKey.Escape)
                {
                    return;
                }
                // In the menu, Enter calls the Play button, and the new scene is built at the
                // start of the next Step.
                if (key == ConsoleKey.Enter && Scenes.playButton != null)
                {
                    Scenes.playButton.LoadLevel();
                }
                else if (key == ConsoleKey.Enter || key == ConsoleKey.Spacebar)
                {
                    Input.Press(key == ConsoleKey.Enter ? KeyCode.Return : KeyCode.Space);
                }
                else if (Enum.TryParse(key.ToString(), out KeyCode code))
                {
                    Input.Press(code);
                }
            }
            // The measured time covers the sleep plus the last frame's work.
            Thread.Sleep(16);
            float seconds = (float)watch.Elapsed.TotalSeconds;
            watch.Restart();
            Engine.Step(seconds);

            string time = (Scenes.audio?.time ?? 0).ToString("0.00 s: ");
            // A load clears and rebuilds GameObject.all, so a first object missing from the last
            // snapshot means a new scene, and only its root objects are listed.
            if (GameObject.all.Count > 0 && !shown.ContainsKey(GameObject.all[0]))
            {
                Console.WriteLine(time + "scene loaded: " + string.Join(", ", GameObject.all.Where(o => o.transform.parent == null).Select(o => o.name)));
            }
            // Objects made this frame are skipped, and activeSelf is compared, so a child hidden
            // only through its parent is not listed.
            List<GameObject> changed = GameObject.all.Where(o => shown.TryGetValue(o, out bool was) && was != o.activeSelf).ToList();
            if (changed.Count > 0)
            {
                Console.WriteLine(time + string.Join(", ", changed.Select(o => Scenes.PathOf(o) + (o.activeSelf ? " shown" : " hidden"))));
            }
            shown = GameObject.all.ToDictionary(o => o, o => o.activeSelf);
        }
    }
}
