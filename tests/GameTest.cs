using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from clean saved values, a fresh app state and the example's scene.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.DataPath = Path.Combine(Path.GetTempPath(), "plush-tests");
        PlayerPrefs.DeleteAll();
        IStatic.isMute = IStatic.isMuteMusic = false;
        IStatic.isVibration = true;
        IStatic.currentStreak = IStatic.currentTime = 0;
        LevelManager.hasGameStarted = false;
        LevelManager.firstStart = true;
        PlayGamesPlatform.Instance = new PlayGamesPlatform(0);
        Host.QuitRequested = false;
        Host.SceneBuilder = Scenes.Build;
        Load("GameScene");
    }

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Wait(0.1f);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<UnityEngine.UI.Text>(name).text;
    protected static Critter Critter => Get<Critter>("GameController");
    protected static LevelManager Lm => Get<LevelManager>("GameController");
    protected static Score Score => Get<Score>("Score");
    protected static Timer Timer => Get<Timer>("Timer");
    protected static Plush Front => Critter.critters[0].GetComponent<Plush>();

    /// <summary>Play, the camera's move, then the chain's fall until taps are taken.</summary>
    protected static void StartGame()
    {
        Host.Click("Play");
        Host.Wait(2.2f);
    }

    /// <summary>Clicks the arrow on the side the front plush belongs to, or the other one.</summary>
    protected static void Sort(bool right = true) => Host.Click(Front.LeftSideWin == right ? "Left" : "Right");

    /// <summary>Sorts the whole chain right, waits for tap-to-continue and taps into the next level.</summary>
    protected static void ClearLevel()
    {
        while (Critter.critters.Count > 0) Sort();
        Host.Wait(3);
        Host.Tap();
        Host.Wait(1.2f);
    }

    protected static int Saved(string key) => PlayerPrefs.GetInt(key);
}
