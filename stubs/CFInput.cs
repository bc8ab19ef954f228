// Stand-in for Control Freak's CFInput: the scripts read the input state that the host sets.
using System.Collections.Generic;
using UnityEngine;

public static class CFInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
    static readonly Dictionary<string, int> changedFrames = new Dictionary<string, int>();

    public static float GetAxis(string name)
    {
        float value;
        return axes.TryGetValue(name, out value) ? value : 0f;
    }

    public static bool GetButton(string name)
    {
        bool held;
        return buttons.TryGetValue(name, out held) && held;
    }

    public static bool GetButtonDown(string name)
    {
        return GetButton(name) && ChangedThisFrame(name);
    }

    public static bool GetButtonUp(string name)
    {
        return !GetButton(name) && ChangedThisFrame(name);
    }

    // The host's part: set before the frame that is to see it.
    public static void SetAxis(string name, float value)
    {
        axes[name] = value;
    }

    public static void SetButton(string name, bool held)
    {
        if (GetButton(name) != held)
            changedFrames[name] = Time.frameCount;
        buttons[name] = held;
    }

    public static void Reset()
    {
        axes.Clear();
        buttons.Clear();
        changedFrames.Clear();
    }

    static bool ChangedThisFrame(string name)
    {
        int frame;
        return changedFrames.TryGetValue(name, out frame) && frame == Time.frameCount;
    }
}
