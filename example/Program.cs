/*
 * After building the level, each input line holds its keys for a number of frames, then prints one
 * status line and, if any objects appeared during those frames, their names with counts. Blank
 * lines and lines starting with # are skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Plays the level from standard input: "<frames> [left] [right] [up] [down] [fire] [jump]" a line.
public static class Program
{
    public static void Main()
    {
        Level.Build();
        HeroScript hero = GameObject.Find("Hero").GetComponent<HeroScript>();
        Transform cameraTransform = GameObject.Find("Main Camera").transform;
        List<string> names = new List<string>();
        Dictionary<string, int> counts = new Dictionary<string, int>();
        Engine.Created = go =>
        {
            // Clones are counted under their prefab's name, so HeroBulletN(Clone) and HeroBulletN
            // fall into one entry.
            string name = go.name.Replace("(Clone)", "");
            if (!counts.ContainsKey(name))
            {
                names.Add(name);
                counts[name] = 0;
            }
            counts[name]++;
        };

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            // Searching from index 1 skips the frame count; holding both left and right gives an
            // axis of 0.
            Func<string, int> held = key => Array.IndexOf(words, key, 1) > 0 ? 1 : 0;
            CFInput.SetAxis("Horizontal", held("right") - held("left"));
            CFInput.SetAxis("Vertical", held("up") - held("down"));
            CFInput.SetButton("Fire", held("fire") == 1);
            CFInput.SetButton("Jump", held("jump") == 1);
            names.Clear();
            counts.Clear();
            // The count is parsed as an integer; 0 or less steps no frames but still prints the
            // status line.
            for (int i = int.Parse(words[0]); i > 0; i--)
                Engine.Step();

            GamePlayControlScript gamePlay = GamePlayControlScript.Instance;
            string end = gamePlay.gameWinGO.activeSelf ? "win" : gamePlay.gameOverGO.activeSelf ? "over" : "none";
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "frame {0} hero {1:0.00},{2:0.00} camera {3:0.00} lives {4} score {5} weapon {6} end {7}",
                Time.frameCount, hero.transform.position.x, hero.transform.position.y, cameraTransform.position.x, HeroInfo.Heath, HeroInfo.Score, hero.BulletType, end));
            if (names.Count > 0)
                Console.WriteLine("  new: " + string.Join(", ", names.ConvertAll(name => name + " x" + counts[name])));
        }
    }
}
