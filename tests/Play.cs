using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's level, played frame by frame with input set through CFInput.
public abstract class Play
{
    protected readonly HeroScript hero;
    readonly List<string> made = new List<string>();

    protected Play()
    {
        Level.Build();
        hero = GameObject.Find("Hero").GetComponent<HeroScript>();
        // "(Clone)" is stripped so counts match prefab names.
        Engine.Created = go => made.Add(go.name.Replace("(Clone)", ""));
    }

    // How many objects of that name were made since the level was built.
    protected int Made(string name)
    {
        return made.FindAll(item => item == name).Count;
    }

    // Hero bullets put on the target, one a frame.
    protected static void Shoot(Transform target, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Object.Instantiate(Resources.Load<GameObject>("Prefab/HeroBulletN")).transform.position = target.position;
            Frames(1);
        }
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step();
    }

    // Holds the keys (left right up down fire jump) for the frames, the others released.
    protected static void Hold(string keys, int frames)
    {
        string[] words = keys.Split(' ');
        // Up and down together, like left and right, cancel to zero.
        CFInput.SetAxis("Horizontal", (System.Array.IndexOf(words, "right") >= 0 ? 1 : 0) - (System.Array.IndexOf(words, "left") >= 0 ? 1 : 0));
        CFInput.SetAxis("Vertical", (System.Array.IndexOf(words, "up") >= 0 ? 1 : 0) - (System.Array.IndexOf(words, "down") >= 0 ? 1 : 0));
        // SetButton marks a press only on change, so holding across calls never repeats a button
        // down.
        CFInput.SetButton("Fire", System.Array.IndexOf(words, "fire") >= 0);
        CFInput.SetButton("Jump", System.Array.IndexOf(words, "jump") >= 0);
        Frames(frames);
    }

    // The runners that come from the view's edges stay away.
    protected static void NoRunners()
    {
        GameObject.Find("RunnerGroup").GetComponent<RunnerGroupScript>().enabled = false;
    }

    // The hero is put on the ground at x, the camera catching up.
    protected void Teleport(float x)
    {
        // This is just above the ground at -0.98; two frames let the hero settle and the camera
        // follow.
        hero.transform.position = new Vector3(x, -0.9f, 0f);
        Frames(2);
    }

    protected static int Count(string name)
    {
        int count = 0;
        // Every GameObject has a Transform, so this counts all live objects of the name.
        foreach (Transform item in Object.FindObjectsOfType<Transform>())
        {
            if (item.gameObject.name.Replace("(Clone)", "") == name)
                count++;
        }
        return count;
    }
}
