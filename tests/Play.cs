using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game as the example joins it: each test starts from a fresh engine state (PlayerPrefs
/// cleared, the scene loaded anew) and fails on any exception the engine logged.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        PELDERIXInAppPurchases.paid.Clear();
        Time.timeScale = 1f;
        Scenes.Register();
        Host.Load("MainMenu");
        Host.Frame();
    }

    public void Dispose() => Assert.DoesNotContain("Exception", Log);

    protected string Log => log.ToString();
    protected static GameObject Find(string path) => Scenes.Find(path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static bool Shown(string path) => Find(path) != null;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static GPUIController Hud => Get<GPUIController>("Canvas");
    protected static GameObject Taxi => Host.Objects.First(g => g.CompareTag("Bike") && g.activeInHierarchy);
    protected static bool Playing(string sound) => Get<AudioSource>("Sounds/" + sound).isPlaying;

    /// <summary>The gameplay scene of a saved level, as the level selection loads it, past its
    /// 2 s to the objective dialog.</summary>
    protected static void StartLevel(int level, bool challenge = false, int taxi = 1, float wait = 2.02f)
    {
        PlayerPrefs.SetInt("ModeSelection", challenge ? 1 : 0);
        PlayerPrefs.SetInt(challenge ? "CurrentLevel_Challenge" : "CurrentLevel", level);
        PlayerPrefs.SetInt("CurrentTaxi", taxi);
        Host.Load(challenge ? "GamePlay_Challenge" : "GamePlay");
        Host.Run(wait);
    }

    /// <summary>Dismisses the objective: the controls show and the countdown starts.</summary>
    protected static void Drive()
    {
        Hud.HideObjectiveDialog();
        Host.Frame();
    }

    /// <summary>Stays in a pickup or drop-off zone until its bar is full, then drives off.</summary>
    protected static void Park(string marker)
    {
        var zone = Find(marker);
        Host.Touch(Taxi, zone);
        Host.Run(2.1f);
        Host.Part(Taxi, zone);
    }

    protected static void Touch(string a, string b)
    {
        Host.Touch(Find(a), Find(b));
        Host.Frame();
    }

    protected static void Part(string a, string b)
    {
        Host.Part(Find(a), Find(b));
        Host.Frame();
    }
}
