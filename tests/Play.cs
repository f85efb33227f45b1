using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the scenes as the host program builds them, the way its commands do.</summary>
static class Play
{
    public static readonly List<string> Log = new List<string>();

    public static void Start(string scene)
    {
        Scenes.Register();
        Log.Clear();
        Host.Log = Log.Add;
        Host.Load(scene);
        Host.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    /// <summary>Clicks at fractions of the screen from the top left, then runs the frame that takes it.</summary>
    public static void Click(float x, float y)
    {
        Host.Click(x * Screen.width, y * Screen.height);
        Host.Frame();
    }

    /// <summary>A touch at fractions of the screen from the top left, as the host program's command gives it.</summary>
    public static void Touch(float x, float y)
    {
        Host.Touch(x * Screen.width, y * Screen.height);
        Host.Frame();
    }

    /// <summary>Past the title, into the menu.</summary>
    public static void Menu()
    {
        Start("Menu");
        Click(0.5f, 0.5f);
    }

    /// <summary>Clicks a mode on the menu (Line 0.2, blocks 0.5, capture the flag 0.8) and waits out the loading bar.</summary>
    public static void Mode(float x)
    {
        Click(x, 0.4f);
        Frames(4);
    }

    /// <summary>From the title through the menu's choices and Line into a running match.</summary>
    public static void Juego(int jugadores, bool ia)
    {
        Menu();
        if (jugadores == 1) Click(0.13f, 0.63f);
        if (jugadores == 2) Click(0.19f, 0.63f);
        if (ia && jugadores == 2) Click(0.23f, 0.75f);
        Mode(0.2f);
    }

    public static void Key(KeyCode key)
    {
        Host.PressKey(key);
        Host.Frame();
    }

    public static bool Drew(string line) => Host.Drawn.Any(d => d.StartsWith(line));

    public static GameObject Find(string name) => Host.FindAny(name);

    public static T Get<T>(string name) where T : Component => Host.FindAny(name).GetComponent<T>();
}
