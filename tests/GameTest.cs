using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the example afresh, with saved preferences in a file of its own.
public abstract class GameTest : IDisposable
{
    private readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Host.Start();
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }

    // Runs the example's commands; none of them may report an error.
    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.DoesNotContain("error", Host.Run(command));
        }
    }

    // Runs a command on another thread, so that frames which never end fail the test instead of
    // hanging it.
    protected static bool Ends(string command)
    {
        Thread frames = new Thread(() => Host.Run(command)) { IsBackground = true };
        frames.Start();
        return frames.Join(5000);
    }

    protected static GameObject Find(string name)
    {
        return Engine.AllObjects.FirstOrDefault(each => each.name == name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static TimeScoreSingleton Data
    {
        get { return Get<TimeScoreSingleton>("PlayerDataManager"); }
    }

    protected static Vector3 Position(string name)
    {
        return Find(name).transform.position;
    }

    // The screen pixel of an object, through the main camera: 72 pixels a unit from the screen's centre.
    protected static string Pixel(string name)
    {
        Vector3 offset = Position(name) - Camera.main.transform.position;
        return (640 + offset.x * 72) + " " + (360 + offset.y * 72);
    }

    // Chooses the level on level select, as a player does, and waits for it to load.
    protected static void Play(int level)
    {
        Run("load \"Level Select\"", "send \"Level " + level + " Button\" onCustomLevel \"Level " + level + "\"", "wait 0.5");
        Assert.Equal("Level " + level, Scene);
    }
}
