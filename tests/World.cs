// Test helpers: the host's part (a scene's objects, inspector fields, input and frames) in few lines.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    /// <summary>A fresh empty scene with an empty save folder; the scene list is the game's build order.</summary>
    public static void New(int level = 0)
    {
        Host.NewScene();
        Host.FrameTime = 0.02f;
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        Host.Scenes = new System.Collections.Generic.List<string> { "Start", "Levels" };
        for (int i = 2; i <= 20; i++) Host.Scenes.Add("Level" + i);
        Host.SetLevel(level);
    }

    public static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null, bool active = true) =>
        Host.Obj(name, tag, parent, active);

    public static T Add<T>(GameObject go, Action<T> inspector = null) where T : Component => Host.Add(go, inspector);

    public static T Make<T>(string name, Action<T> inspector = null, string tag = "Untagged") where T : Component =>
        Add(Obj(name, tag), inspector);

    public static EnergyBar Bar(string name, int value = 0) => Make<EnergyBar>(name, b => b.valueCurrent = value);
    public static Text Label(string name, string text = "") => Make<Text>(name, t => t.text = text);
    public static Button Btn(string name, bool interactable = true) => Make<Button>(name, b => b.interactable = interactable);

    public static void Frames(int n = 1) => Host.Step(n);
    public static void Seconds(float s) => Host.Run(s);

    public static void Click(Vector2 screen)
    {
        Host.Mouse(screen, true); Host.Step();
        Host.Mouse(screen, false); Host.Step();
    }

    public static void Tap(Vector2 screen)
    {
        Host.Touch(0, screen); Host.Step();
        Host.Release(0); Host.Step();
    }

    /// <summary>Sends a SendMessage as a UI button or another script would.</summary>
    public static void Send(GameObject go, string message, object value = null) =>
        go.SendMessage(message, value, SendMessageOptions.RequireReceiver);
}
