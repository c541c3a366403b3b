using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example host, each test as a fresh run with its own PlayerPrefs file.</summary>
static class Play
{
    public static void Fresh()
    {
        EngineHost.Reset();
        Scenes.Register();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "playerprefs-" + Guid.NewGuid() + ".json");
        PlayerPrefs.Unload();
        Screen.width = 1080;
        GameManager._playerHairBought = GameManager._playerBeardBought = null;
        GameManager._playerGlassesBought = GameManager._playerShirtBought = null;
        AdsScript.showAds = false;
        AdsScript.showAdsCount = 0;
        MusicScript.musicVolume = MusicScript.musicMaxVolume;
        // No promotion server: the request is refused at once.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:1");
    }

    /// <summary>Starts at scene 0 as the start command does.</summary>
    public static void Start()
    {
        EngineHost.Load(0);
        EngineHost.Run(2);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    public static bool Active(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static T Find<T>() where T : class => EngineHost.All().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>Pushes on the bottom half after the countdown until the bout is decided.</summary>
    public static void WinOnePlayerBout()
    {
        Do("wait 3.5");
        for (int i = 0; i < 60 && !Find<TouchLogic>().isFinished; i++) Do("tap 540 300");
        Do("wait 0.1");
    }
}
