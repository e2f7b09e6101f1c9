using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a reset host with the example's build list and its own save folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    protected GameTest()
    {
        Host.Reset();
        Directory.CreateDirectory(dataPath);
        Host.DataPath = dataPath;
        Program.Register();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>Loads the first scene, adds the others, and runs the frame that loads them.</summary>
    protected static void Play(string first, params string[] added)
    {
        SceneManager.LoadScene(first);
        foreach (string scene in added) SceneManager.LoadScene(scene, LoadSceneMode.Additive);
        Host.Frame();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;
    protected static int Count(string text) => Host.Log.Count(line => line.Contains(text));
    protected static int Gold(string name = "Player") => Get<Inventory>(name).GetItem(Program.Gold, out _)?.Amount ?? 0;

    protected static void Place(string name, float x, float y)
    {
        Find(name).transform.position = new Vector3(x, y);
        Host.Frame();
    }

    /// <summary>Holds the key for a frame, then lets it go for a frame.</summary>
    protected static void Press(KeyCode key)
    {
        Host.Run(1, key);
        Host.Frame();
    }

    protected static T Make<T>(string name, float x, float y, params object[] fields) where T : Component
    {
        var go = Find(name) ?? new GameObject(name);
        go.transform.position = new Vector3(x, y);
        return Host.Set(go.AddComponent<T>(), fields);
    }

    /// <summary>Village and Player, the player at the well, its dialogue run to the end: the overlay is up.</summary>
    protected static void ShowOverlay()
    {
        Play("Village", "Player");
        Place("Player", -4, 2);
        AlmeDex.DialogueManager.Instance.StartDialogue(Program.WellDialogue);
        Press(KeyCode.Space);
        Press(KeyCode.Space);
    }
}
