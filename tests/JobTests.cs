/*
 * Plays each job through the scenes built by the base class. It drives the game only through Host
 * clicks, taps, key presses and simulated waits. It then asserts on scene objects, static game
 * state, PlayerPrefs keys, and the scores and achievements recorded on PlayGamesPlatform.Instance.
 * Every test starts in GameScene, loaded by the base constructor, so the waits are measured from
 * that load; tests that need another scene call Load first. The wait lengths bracket each timed
 * effect, so the state is checked just before and just after a transition. The tests run one at a
 * time because they share the static state and saved values that the constructor resets.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>One test for each job in shared/jobs.md, played through the example's scenes.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Job01_SplashShowsLogosThenFadesIntoTheGame()
    {
        // The splash timeline follows from the waits. The company logo is up at 2.5 s and gone by
        // 3.5 s, and the title sprite is then shown. The scene still reads Splash at 7.5 s but has
        // changed to GameScene_Web by 8.5 s.
        Load("Splash");
        Host.Wait(2.5f);
        Assert.NotNull(Find("Company"));
        Host.Wait(1);
        Assert.Null(Find("Company"));
        Assert.StartsWith("Title_", Get<SpriteRenderer>("Title").sprite.name);
        Host.Wait(4);
        Assert.Equal("Splash", Host.SceneName);
        Host.Wait(1);
        Assert.Equal("GameScene_Web", Host.SceneName);

        // A second load checks that a tap skips ahead: the web game scene is reached 2.2 s after
        // the tap instead of after the full timeline.
        Load("Splash");
        Host.Tap();
        Host.Wait(2.2f);
        Assert.Equal("GameScene_Web", Host.SceneName);
    }

    [Fact]
    public void Job02_PlayStartsAGame()
    {
        // The played-games counter is saved at the click itself, before any wait.
        Host.Click("Play");
        Assert.Equal(1, Saved(".playedgames"));
        Host.Wait(1.1f);
        // After 1.1 s the camera has settled at height 0, the arrows have replaced the menu, and
        // each home starts with one target.
        Assert.Equal(0, Camera.main.transform.position.y, 2);
        Assert.True(Find("Left").activeInHierarchy && Find("Right").activeInHierarchy);
        Assert.Null(Find("MainMenu"));
        Assert.Equal(1, Lm.homeL.homeNumber);
        Assert.Equal(1, Lm.homeR.homeNumber);
        // A first game has 23 plushes in total, of which 9 are in the visible chain.
        Assert.Equal(23, Critter.critterCount);
        Assert.Equal(9, Critter.critters.Count);
        Host.Wait(2);
        // After the fall the links sit 0.5 apart, starting from 0: index 1 is at 0.5 and index 8
        // is at 8 × 0.5 = 4.
        Assert.Equal(new[] { 0f, 0.5f, 4f }, new[] { 0, 1, 8 }.Select(i => Critter.critters[i].transform.position.y));
        Assert.Equal(7.5f, Find("Moon").transform.position.x, 2);
        // The moon moves off to x 7.5, and a click on it is not taken while a game runs.
        Assert.False(Host.Click("Moon"));
    }

    [Fact]
    public void Job03_SortingTheFrontPlush()
    {
        // One right sort adds 5 points and one to the streak. It lowers the total from 23 to 22
        // while the chain refills to 9, and it brings a new plush to the front.
        StartGame();
        var first = Front;
        Sort();
        Assert.Equal(5, Score.score);
        Assert.Equal(1, IStatic.currentStreak);
        Assert.Equal(1, Saved(".savedplushes"));
        Assert.Equal(22, Critter.critterCount);
        Assert.Equal(9, Critter.critters.Count);
        Assert.NotSame(first, Front);
        Assert.Equal("music_day", Lm.audioMusic.clip.name);
        // Within 1.1 s the sorted plush is destroyed and the timer has dropped from 30 to 29.
        Host.Wait(1.1f);
        Assert.True(first == null, "the home's trigger takes the plush");
        Assert.Equal(29, Timer.GetCurrentTime());

        // A wrong sort shows the wrong sprite and blocks play. It saves the streak of 1 reached so
        // far, resets the current streak and switches both lights to their wrong state.
        var wrong = Front;
        Sort(false);
        Assert.Equal("Plush_Wrong", wrong.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Critter.canPlay);
        Assert.Equal(1, Saved(".streak"));
        Assert.Equal(0, IStatic.currentStreak);
        Assert.True(Get<RotateShinyLight>("ShinyLight").isWrong && Get<ActiveLight>("ActiveLight").isWrong);
        // A sort made while play is blocked is ignored, so the total stays at 22. After 2 s play
        // resumes and the plush gets back a normal plush sprite.
        Sort();
        Assert.Equal(22, Critter.critterCount);
        Host.Wait(2);
        Assert.True(Critter.canPlay);
        Assert.StartsWith("Plush_", wrong.GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotEqual("Plush_Wrong", wrong.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Job04_MultiplierRisesEveryMaxCountAndFallsBackAfterThreeSeconds()
    {
        StartGame();
        // The asserted totals imply four taps at 5 points and a fifth at 10: 4 × 5 + 10 = 30, with
        // the multiplier at 2 from that fifth tap.
        for (int i = 0; i < 5; i++) Sort();
        Assert.Equal(2, Score.multiplier);
        Assert.Equal(30, Score.score);
        Host.Wait(0.1f);
        // The score text shows the multiplier in green only while it is above 1.
        Assert.Equal("Score: 30<color=#00FF00FF> x2 </color>", TextOf("Score"));
        // The sixth tap earns 10 at x2, giving 40. With no tap for 3.1 s the multiplier falls back
        // to 1 and the suffix disappears.
        Sort();
        Assert.Equal(40, Score.score);
        Host.Wait(3.1f);
        Assert.Equal(1, Score.multiplier);
        Assert.Equal("Score: 40", TextOf("Score"));
    }

    [Fact]
    public void Job05_TimerCountsDownWarnsAndExplodesTheChain()
    {
        StartGame();
        Sort();
        // The countdown starts at 30 and drops once a second: 29 after 1 s, 10 after 20 s.
        Host.Wait(1);
        Assert.Equal(29, Timer.GetCurrentTime());
        Host.Wait(19);
        Assert.Equal(10, Timer.GetCurrentTime());
        // At 10 seconds the timer shows its message, turns on its effect and raises the music
        // pitch to 1.2.
        Assert.Equal("Time: 10", Timer.em.Text);
        Assert.True(Find("TimerEffect").activeSelf);
        Assert.Equal(1.2f, Lm.audioMusic.pitch);
        // The chain and the timer are kept before the last 10 s so they can still be checked after
        // the level has ended.
        var chain = Critter.critters.ToList();
        var timer = Timer;
        Host.Wait(10);
        Assert.Equal(0, timer.GetCurrentTime());
        // At 0 every plush in the kept chain has a gravity scale of 1, so it falls, and within 3.1
        // s the chain list is empty.
        Assert.All(chain, c => Assert.Equal(1, c.GetComponent<Rigidbody2D>().gravityScale));
        Host.Wait(3.1f);
        Assert.Empty(Critter.critters);
    }

    [Fact]
    public void Job06_ClearingTheChainCountsUpTheBonusIntoTheScore()
    {
        StartGame();
        while (Critter.critters.Count > 0) Sort();
        // Sorting the last plush shows the cleared message at once, before any wait.
        Assert.Equal("LEVEL 1\nCLEARED", TextOf("LevelText"));
        int before = Score.score;
        // The first tap, after 0.5 s, hides the tap-to-continue prompt and starts counting the
        // time bonus.
        Host.Wait(0.5f);
        Host.Tap();
        Assert.False(Find("TapToContinue")?.activeSelf ?? false);
        Host.Wait(2);
        // The bonus is read from the text after its equals sign. After 2 s the whole bonus has
        // been added to the score and the camera has zoomed out beyond size 6.8.
        var bonus = int.Parse(TextOf("TimerBonus").Split("= ")[1]);
        Assert.True(bonus > 0);
        Assert.Equal(before + bonus, Score.score);
        Assert.True(Camera.main.orthographicSize > 6.8f);
        // The next tap starts level 2 with 29 plushes, six more than level 1.
        Host.Tap();
        Assert.Null(Find("NextLevel"));
        Assert.Equal(29, Critter.critterCount);
    }

    [Fact]
    public void Job07_LevelThreeUnlocksTed()
    {
        // Two clears bring the game to level 3. Sorting there until 26 remain is enough for Ted's
        // unlock to be saved, a third target to join the homes and the achievement to be reported
        // at 100.
        StartGame();
        ClearLevel();
        ClearLevel();
        while (Critter.critterCount > 26) Sort();
        Host.Wait(0.1f);
        Assert.Equal(1, Saved(".P_Ted"));
        Assert.Equal(3, Lm.homeL.homeNumber + Lm.homeR.homeNumber);
        Assert.Equal(100, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_01"]);
        while (Critter.critters.Count > 0) Sort();
        // Once the chain is cleared, the unlocked plush is revealed under NewPlush.
        Assert.Equal("Plush_Ted", Get<SpriteRenderer>("NewPlush").sprite.name);
    }

    [Fact]
    public void Job08_FromLevelFourAPlushSpawnedAtAMultipleOf23CarriesAPowerUp()
    {
        StartGame();
        // After three clears the game is at level 4. Sorting goes on until the front plush carries
        // a power-up, which the next assertion places at 14 plushes remaining.
        for (int i = 0; i < 3; i++) ClearLevel();
        while (Front.powerup == null) Sort();
        Assert.Equal(22 - 8, Critter.critterCount);
        // The kind of power-up that appears is not fixed, so both outcomes are checked.
        bool time = Front.powerup.GetComponent<TimePower>() != null;
        int seconds = Timer.GetCurrentTime(), count = Critter.critterCount;
        Sort();
        Host.Wait(1);
        // A time power-up adds 5 s, less the 1 s waited, so 20 becomes 24. Otherwise the bomb
        // leaves 7 fewer plushes than before the sort.
        if (time)
        {
            Assert.Equal(seconds + 5 - 1, Timer.GetCurrentTime());
            Assert.Equal("+5 Time", Timer.em.Text);
        }
        else Assert.Equal(count - 7, Critter.critterCount);
    }

    [Fact]
    public void Job09_GameOverSavesTheGameAndEscapeGoesBackToTheMenu()
    {
        // One sort scores 5, then 30 s runs the timer out and ends the game.
        StartGame();
        Sort();
        Host.Wait(30);
        // At game over the arrows are hidden. The new highscore of 5 is saved, shown in the timer
        // text and sent to the leaderboard, and the 30 s played is saved as the longest play time.
        Assert.False(Find("Left")?.activeSelf ?? false);
        Assert.Equal(5, PlayerPrefs.GetFloat(".highscore", 0));
        Assert.Equal("Highscore: 5", TextOf("Timer"));
        Assert.Equal(30, Saved(".longestplaytime"));
        Assert.Equal(5, PlayGamesPlatform.Instance.Scores["LEADERBOARD_HIGHSCORE_ID"]);
        // The game-over screen appears only a second later.
        Assert.Null(Find("GameOver"));
        Host.Wait(1);
        Assert.NotNull(Find("GameOver"));
        // Escape on game over returns to the menu instead of quitting, and by then the total play
        // time has been saved.
        Host.Press(KeyCode.Escape);
        Host.Wait(0.1f);
        Assert.False(Host.QuitRequested);
        Assert.NotNull(Find("MainMenu"));
        Assert.Equal(30, Saved(".totalplayedgametime"));
    }

    [Fact]
    public void Job10_PauseAndResume()
    {
        StartGame();
        // Pausing right after the first sort freezes the timer at 30 and silences the music.
        Sort();
        Host.Click("Pause");
        Assert.True(Lm.paused);
        Assert.Equal(0, Lm.audioMusic.volume);
        Host.Wait(2);
        Assert.Equal(30, Timer.GetCurrentTime());
        // Escape resumes the game, so one more second brings the timer to 29.
        Host.Press(KeyCode.Escape);
        Assert.False(Find("PauseScreen")?.activeSelf ?? false);
        Host.Wait(1);
        Assert.Equal(29, Timer.GetCurrentTime());
        // Losing focus pauses the game again, and Resume restores the music volume to 1.
        Host.ApplicationPause(true);
        Assert.True(Find("PauseScreen").activeSelf);
        Host.Click("Resume");
        Assert.False(Lm.paused);
        Assert.Equal(1, Lm.audioMusic.volume);
    }

    [Fact]
    public void Job11_MenuScreensOpenAndCloseAndEscapeQuitsTheBareMenu()
    {
        // Each menu screen is opened, then closed with its own back button or with Escape.
        Host.Click("Credits");
        Assert.NotNull(Find("CreditsScreen"));
        Host.Click("CreditsBack");
        Assert.Null(Find("CreditsScreen"));
        Host.Click("Stats");
        Assert.Null(Find("MainMenu"));
        Host.Press(KeyCode.Escape);
        Assert.Null(Find("StatsScreen"));
        Host.Click("Unlock");
        Assert.Null(Find("MainMenu"));
        Host.Click("UnlockBack");
        Assert.NotNull(Find("MainMenu"));
        Assert.False(Host.QuitRequested);
        // With no screen open, Escape requests a quit.
        Host.Press(KeyCode.Escape);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Job12_StatisticsReadWhatWasSaved()
    {
        PlayerPrefs.SetInt(".playedgames", 3);
        PlayerPrefs.SetFloat(".highscore", 120);
        PlayerPrefs.SetInt(".streak", 7);
        PlayerPrefs.SetInt(".totalplayedgametime", 125);
        PlayerPrefs.SetInt(".longestplaytime", 61);
        PlayerPrefs.SetInt(".P_Cat", 1);
        PlayerPrefs.SetInt(".P_Tiger", 1);
        // The screen is opened twice to check that the text is rebuilt rather than appended to.
        for (int i = 0; i < 2; i++)
        {
            Host.Click("Stats");
            Host.Wait(0.1f);
            // Seconds are split into minutes and seconds: 125 is 2m 5s and 61 is 1m 1s. The unlock
            // count comes from the two saved plush keys.
            Assert.Equal("\n\n_____GAME_____\n\nPlayed Games: 3\nHigh score: 120\nHighest streak: 7" +
                "\n\n_____TIME_____\n\nTotal Time: 2m 5s\nLongest Play Time: 1m 1s\n\n_____Unlocks_____\n\nUnlocked: 2",
                TextOf("StatsText"));
            Host.Click("StatsBack");
        }
    }

    [Fact]
    public void Job13_ResetClearsStatisticsAndUnlocks()
    {
        PlayerPrefs.SetInt(".playedgames", 3);
        PlayerPrefs.SetFloat(".highscore", 120);
        PlayerPrefs.SetInt(".P_Ted", 1);
        // Reset acts at once, with no confirmation step.
        Host.Click("Stats");
        Host.Click("Reset");
        Assert.Equal(0, Saved(".playedgames"));
        // With a default of 1, this check passes only if the highscore is stored as 0, not merely
        // missing.
        Assert.Equal(0, PlayerPrefs.GetFloat(".highscore", 1));
        Assert.Equal(0, Saved(".P_Ted"));
    }

    [Fact]
    public void Job14_SwitchesFlipStateIconAndSavedValueAndAreReadBack()
    {
        // Each switch saves 1 for on and 0 for off, so muting saves 0 under .mute and turning
        // vibration off saves 0.
        Host.Click("Speaker");
        Assert.True(IStatic.isMute);
        Assert.Equal("Speaker_Off", Get<SpriteRenderer>("Speaker").sprite.name);
        Assert.Equal(0, Saved(".mute"));
        Host.Click("MusicSwitch");
        Assert.True(IStatic.isMuteMusic);
        // Muting the music also disables the music source.
        Assert.False(Lm.audioMusic.enabled);
        Assert.Equal(0, Saved(".mutemusic"));
        Host.Click("Vibration");
        Assert.False(IStatic.isVibration);
        Assert.Equal("Vibration_Off", Get<SpriteRenderer>("Vibration").sprite.name);
        Assert.Equal(0, Saved(".vibrate"));
        Host.Click("Vibration");
        Assert.True(IStatic.isVibration);
        Assert.Equal(1, Saved(".vibrate"));

        // The flags are cleared by hand before the reload, so only reading the saved values back
        // can set them again.
        IStatic.isMute = IStatic.isMuteMusic = false;
        Load("GameScene");
        Assert.True(IStatic.isMute && IStatic.isMuteMusic);
        Assert.Equal("Music_Off", Get<SpriteRenderer>("MusicSwitch").sprite.name);
        // Unmuting afterwards saves 1.
        Host.Click("Speaker");
        Assert.False(IStatic.isMute);
        Assert.Equal(1, Saved(".mute"));
    }

    [Fact]
    public void Job15_TheMoonTurnsDayIntoNightAndBack()
    {
        // The moon's starting rotation is kept to show that it has turned after two clicks.
        var sun = Find("Moon").transform.rotation;
        // The first click switches to night: blue sky, the moon light sprite and the night menu
        // music. The second click restores the white sky, the yellow moon and the day menu music.
        Host.Click("Moon");
        Assert.Equal(new Color(0.2f, 0.4f, 0.7f), Get<SpriteRenderer>("Sky").color);
        Assert.Equal("Light_Moon", Get<SpriteRenderer>("SunLight").sprite.name);
        Assert.Equal("music_night_menu", Lm.audioMusic.clip.name);
        Host.Click("Moon");
        Assert.Equal(Color.white, Get<SpriteRenderer>("Sky").color);
        Assert.Equal(Color.yellow, Get<SpriteRenderer>("Moon").color);
        Assert.Equal("music_day_menu", Lm.audioMusic.clip.name);
        Assert.NotEqual(sun, Find("Moon").transform.rotation);
    }

    [Fact]
    public void Job16_UnlockScreenShowsWhatIsUnlocked()
    {
        PlayerPrefs.SetInt(".P_Cat", 1);
        PlayerPrefs.SetInt(".P_Tiger", 1);
        // With two plushes saved as unlocked, the screen reports 2 unlocked and 12 left. It shows
        // the cat with its own sprite and Ted with the locked sprite.
        Host.Click("Unlock");
        Host.Wait(0.1f);
        Assert.Equal("Unlocked 2 Plushes.\n 12 left.", TextOf("Text"));
        Assert.Equal("Plush_Cat", Get<SpriteRenderer>("Unlock_Cat").sprite.name);
        Assert.Equal("Plush_Locked", Get<SpriteRenderer>("Unlock_Ted").sprite.name);
        // Clicking an unlocked plush shows its name marked unlocked in green. Clicking a locked
        // one hides the name and shows the level that unlocks it.
        Host.Click("Unlock_Cat");
        Assert.Equal("Cat\n<color=#00FF00FF>UNLOCKED</color>", TextOf("Text"));
        Host.Click("Unlock_Ted");
        Assert.Equal(" ???\nUnlock at 3", TextOf("Text"));

        // With every plush saved as unlocked, the reloaded screen shows the congratulation instead
        // of a count.
        foreach (var p in Scenes.Plushes) PlayerPrefs.SetInt(".P_" + p.name, 1);
        Load("GameScene");
        Host.Click("Unlock");
        Host.Wait(0.1f);
        Assert.Equal("Congrats!\nAll Plushes Unlocked.", TextOf("Text"));
    }

    [Fact]
    public void Job17_GalleryPagesAndCapture()
    {
        Load("PlushGallery");
        // Fourteen Next clicks reach the last page, where Next is hidden. After 2 s the camera
        // sits at x 280, which is 14 × 20, just as page 1 sits at 20 later on.
        for (int i = 0; i < 14; i++) Host.Click("Next");
        Assert.Null(Find("Next"));
        Host.Wait(2);
        Assert.Equal(280, Camera.main.transform.position.x);
        Capture("Bunny");
        Assert.Null(Find("Next"));
        // Capturing turns the flash white.
        Assert.Equal(Color.white.r, Get<SpriteRenderer>("Flash").color.r);
        Host.Click("Prev");
        Assert.NotNull(Find("Next"));
        // Back on the first page, Prev is hidden and the capture collider is disabled, so that
        // page cannot be captured.
        for (int i = 0; i < 13; i++) Host.Click("Prev");
        Assert.Null(Find("Prev"));
        Assert.False(Get<BoxCollider2D>("Capture").enabled);
        Host.Click("Next");
        Host.Wait(2);
        Assert.Equal(20, Camera.main.transform.position.x);
        Capture("Cat");
        Assert.True(Find("Prev").activeSelf && Find("Next").activeSelf);
    }

    /// <summary>Clicks Capture and checks that the shot is saved under the name, with the controls hidden until it is done.</summary>
    static void Capture(string name)
    {
        // Any old file is deleted first, so the check proves that a new shot was written.
        var shot = Path.Combine(Host.DataPath, "screenshots", name + ".png");
        if (File.Exists(shot)) File.Delete(shot);
        Host.Click("Capture");
        Host.Wait(1.1f);
        Assert.True(File.Exists(shot));
        // The controls are still hidden 1.1 s after the click and are back a second later.
        Assert.Null(Find("Back"));
        Host.Wait(1);
        Assert.NotNull(Find("Back"));
    }

    [Fact]
    public void Job18_SignInFrameSignsInAndShowsTheList()
    {
        // The platform is replaced and firstStart is set before the reload, and the first
        // assertion confirms the player starts signed out.
        PlayGamesPlatform.Instance = new PlayGamesPlatform(1);
        LevelManager.firstStart = true;
        Load("GameScene");
        Assert.False(Social.localUser.authenticated);
        // Console output is redirected to see what the list calls print. It is restored in the
        // finally block so that later output reaches the real console.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            // A click while signed out opens the sign-in frame. Signing in from it authenticates
            // and goes straight on to the leaderboards, and the frame is gone 0.3 s later.
            Host.Click("Leaderboard");
            Assert.NotNull(Find("SignInFrame"));
            Host.Click("SignInButton");
            Assert.True(Social.localUser.authenticated);
            Assert.Contains("leaderboards:", output.ToString());
            Host.Wait(0.3f);
            Assert.Null(Find("SignInFrame"));
            // Once signed in, the achievements open without the frame.
            Host.Click("Achievements");
            Assert.Contains("achievements:", output.ToString());
            Assert.Null(Find("SignInFrame"));
        }
        finally { Console.SetOut(console); }
    }

    [Fact]
    public void Job19_SceneChangeButtonFadesIntoTheNamedScene()
    {
        // The fade takes about 2 s: the scene is still GameScene at 1.9 s and has become
        // PlushGallery by 2.1 s.
        Host.Click("Gallery");
        Host.Wait(1.9f);
        Assert.Equal("GameScene", Host.SceneName);
        Host.Wait(0.2f);
        Assert.Equal("PlushGallery", Host.SceneName);
        Host.Click("Back");
        Host.Wait(2.1f);
        Assert.Equal("GameScene", Host.SceneName);
    }

    [Fact]
    public void Job20_ReplayInfoOpensAndEscapeClosesIt()
    {
        // With no game played, Replay shows an info message. Escape closes it without quitting.
        Host.Click("Replay");
        Assert.Contains("Please play the game first", TextOf("InfoText"));
        Host.Press(KeyCode.Escape);
        Assert.Null(Find("InfoPanel"));
        Assert.False(Host.QuitRequested);
    }

    [Fact]
    public void Job21_TutorialGuideFliesInTalksAndFliesOut()
    {
        // The first-start value is saved when the scene loads.
        Assert.Equal(1, Saved(".firststart"));
        var guide = Get<Animator>("Guide");
        // By 5 s the guide has flown in and its text effect reports -1. Five seconds later it
        // reports 0, and a click flies the guide out and sets it back to -1.
        Host.Wait(5);
        Assert.Equal(".flyin", guide.lastTrigger);
        Assert.Equal(-1, Get<EffectManager>("GuideText").playing);
        Host.Wait(5);
        Assert.Equal(0, Get<EffectManager>("GuideText").playing);
        Host.Click("Guide");
        Assert.Equal(".flyout", guide.lastTrigger);
        Assert.Equal(-1, Get<EffectManager>("GuideText").playing);
    }

    [Fact]
    public void Job22_LightsFadeOnTapsTurnRedOnWrongAnswersAndCloudsWrap()
    {
        StartGame();
        // The light's alpha dips below 0.7 within 0.3 s of a right tap and is back above 0.7 a
        // second later.
        var light = Get<SpriteRenderer>("ActiveLight");
        Sort();
        Host.Wait(0.3f);
        Assert.True(light.color.a < 0.7f);
        Host.Wait(1);
        Assert.True(light.color.a > 0.7f);
        // A wrong sort turns the light red, with red at 1 and green under 0.3. Three seconds later
        // green is back above 0.9.
        Sort(false);
        Host.Wait(1.5f);
        Assert.True(light.color.g < 0.3f && light.color.r == 1);
        Host.Wait(3);
        Assert.True(light.color.g > 0.9f);

        // Clouds drift left at 0.5 per second, 2.5 in 5 s. After 20 s a cloud would be 10 behind
        // its start, so a position within 1 of the start shows that it has wrapped around.
        var cloud = Find("Cloud1").transform;
        float start = cloud.position.x;
        Host.Wait(5);
        Assert.Equal(start - 2.5f, cloud.position.x, 1);
        Host.Wait(15);
        Assert.True(cloud.position.x > start - 1);
    }

    [Fact]
    public void Job23_EffectsRemoveThemselvesAndDemoPartsMove()
    {
        // Emission is off when the burst is spawned and on after 0.02 s.
        var burst = (GameObject)UnityEngine.Object.Instantiate(Lm.explode, Vector3.zero, Quaternion.identity);
        var particles = burst.transform.GetComponentsInChildren<ParticleSystem>().Single();
        Assert.False(particles.enableEmission);
        Host.Wait(0.02f);
        Assert.True(particles.enableEmission);
        // The particle system is destroyed after about 2.1 s and the burst object 0.1 s later. The
        // == null checks rely on Unity's overloaded equality, which is true for destroyed objects.
        Host.Wait(2.1f);
        Assert.True(particles == null);
        Host.Wait(0.1f);
        Assert.True(burst == null);

        // In the gallery the spotlight moves within a second, and the sparkle moves exactly 0.5 in
        // that second.
        Load("PlushGallery");
        Vector3 spot = Find("Spotlight").transform.position, sparkle = Find("Sparkle").transform.position;
        Host.Wait(1);
        Assert.NotEqual(spot, Find("Spotlight").transform.position);
        Assert.Equal(0.5f, (Find("Sparkle").transform.position - sparkle).magnitude, 2);
    }
}
