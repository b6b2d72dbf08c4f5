/*
 * Checks the branches behind the jobs. It uses the same Host helpers and sometimes sets game state
 * directly before or during play, such as the chain length, a plush's power-up prefabs or saved
 * values. Each case pairs with the path the jobs take: a better saved value kept, an unlock
 * already seen, a power-up lost on the wrong side, a pause outside a game.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void HomesShowEachTargetsOwnSpriteAndNewPlushesGoToTheHomeWithFewer()
    {
        // Each target added to the left home is shown under an object named after its type, with
        // that type's own sprite.
        var home = Lm.homeL;
        foreach (var type in new[] { PLUSHTYPE.TIGER, PLUSHTYPE.TED, PLUSHTYPE.CAT }) home.AddNewTarget(type);
        Assert.Equal(new[] { "Plush_Tiger", "Plush_Ted", "Plush_Cat" },
            new[] { "TIGER", "TED", "CAT" }.Select(n => Get<SpriteRenderer>(n).sprite.name));
        // With two more plushes saved as unlocked, the first added plush leaves the right home at
        // 1, and the third brings it to 2.
        PlayerPrefs.SetInt(".P_Ted", 1);
        PlayerPrefs.SetInt(".P_Turtle", 1);
        Critter.AddPlush();
        Assert.Equal(1, Lm.homeR.homeNumber);
        Critter.AddPlush();
        Critter.AddPlush();
        Assert.Equal(2, Lm.homeR.homeNumber);
    }

    [Fact]
    public void AChainOfNineOrFewerFallsIntoPlaceAndTakesTapsAfterAClear()
    {
        // With a four-plush chain the links fall to 0 through 1.5, that is 3 × 0.5 for the last
        // one.
        Critter.critterChainLength = 4;
        StartGame();
        Assert.Equal(new[] { 0f, 1.5f }, new[] { 0, 3 }.Select(i => Critter.critters[i].transform.position.y));
        while (Critter.critters.Count > 0) Sort();
        Host.Wait(3);
        // The length is set again before the tap so the next level also has four plushes, and one
        // sort there leaves 3.
        Critter.critterChainLength = 4;
        Host.Tap();
        Host.Wait(1.2f);
        Sort();
        Assert.Equal(3, Critter.critterCount);
    }

    [Fact]
    public void PowerUpsApplyOnTheRightSideAndAreLostOnTheWrongOne()
    {
        StartGame();
        var prefabs = Front.powerupTypes;
        // Forcing the bomb prefab onto the front plush makes the next right sort block play while
        // the bomb acts. After a second 7 plushes are gone, from 23 to 16, and play is back.
        var bomb = new[] { prefabs.First(p => p.GetComponent<BombPower>() != null) };
        Front.powerupTypes = bomb;
        Front.AddPowerUP();
        Host.Wait(0.1f);
        Sort();
        Assert.False(Critter.canPlay);
        Host.Wait(1);
        Assert.Equal(23 - 7, Critter.critterCount);
        Assert.True(Critter.canPlay);

        // A time power-up adds 5 s at once and shows its message.
        var time = new[] { prefabs.First(p => p.GetComponent<TimePower>() != null) };
        Front.powerupTypes = time;
        Front.AddPowerUP();
        Host.Wait(0.1f);
        int before = Timer.GetCurrentTime();
        Sort();
        Assert.Equal(before + 5, Timer.GetCurrentTime());
        Assert.Equal("+5 Time", Timer.em.Text);

        Front.powerupTypes = time;
        Front.AddPowerUP();
        Host.Wait(0.1f);
        // On the wrong side the power-up is lost. Its message shows, it is destroyed within 2.1 s,
        // and the next right sort adds no time.
        var lost = Front;
        Sort(false);
        Assert.Equal("Powerup Lost", Timer.em.Text);
        Host.Wait(2.1f);
        Assert.True(lost.powerup == null);
        int seconds = Timer.GetCurrentTime();
        Sort();
        Assert.Equal(seconds, Timer.GetCurrentTime());

        while (Critter.critterCount > 5) Sort();
        // With 5 left, a bomb clears the rest of the level. After the tap the count reads 29,
        // level 2's starting total, even after a sort 0.1 s in.
        Front.powerupTypes = bomb;
        Front.AddPowerUP();
        Host.Wait(0.1f);
        Sort();
        Host.Wait(3);
        Host.Tap();
        Host.Wait(0.1f);
        Sort();
        Assert.Equal(29, Critter.critterCount);
    }

    [Fact]
    public void AWrongAnswerResetsTheMultiplierAndKeepsABetterSavedStreak()
    {
        // The saved streak of 10 beats the 5 reached, so it is kept and no streak score is sent.
        PlayerPrefs.SetInt(".streak", 10);
        StartGame();
        for (int i = 0; i < 5; i++) Sort();
        Assert.Equal(2, Score.multiplier);
        Sort(false);
        Assert.Equal(1, Score.multiplier);
        Assert.Equal(10, Saved(".streak"));
        Assert.False(PlayGamesPlatform.Instance.Scores.ContainsKey("LEADERBOARD_ID_STREAK"));
    }

    [Fact]
    public void AnUnlockSeenBeforeIsNotRevealedAgain()
    {
        // Ted is saved as unlocked before play. Level 3 still adds a third target, but no
        // achievement is reported and nothing is revealed; the game goes straight to
        // tap-to-continue.
        PlayerPrefs.SetInt(".P_Ted", 1);
        StartGame();
        ClearLevel();
        ClearLevel();
        while (Critter.critters.Count > 0) Sort();
        Assert.False(PlayGamesPlatform.Instance.Achievements.ContainsKey("ACHIEVEMENT_ID_01"));
        Assert.Equal(3, Lm.homeL.homeNumber + Lm.homeR.homeNumber);
        Host.Wait(1.1f);
        Assert.Null(Find("NewPlush"));
        Assert.NotNull(Find("TapToContinue"));
    }

    [Fact]
    public void PauseIsIgnoredOutsideAGameAndBetweenLevelsResumeKeepsTheTimerStopped()
    {
        // Outside a game, neither the button nor losing focus pauses.
        Host.Click("Pause");
        Host.ApplicationPause(true);
        Assert.False(Lm.paused);
        Assert.Null(Find("PauseScreen"));

        StartGame();
        while (Critter.critters.Count > 0) Sort();
        // Between levels, losing and then regaining focus leaves the game paused. After Escape
        // resumes it, the timer stays at 0 until the tap starts the next level at 30.
        Host.ApplicationPause(true);
        Host.ApplicationPause(false);
        Assert.True(Lm.paused);
        Host.Press(KeyCode.Escape);
        Assert.False(Lm.paused);
        Host.Wait(2);
        Assert.Equal(0, Timer.GetCurrentTime());
        Host.Tap();
        Host.Wait(3);
        Assert.Equal(30, Timer.GetCurrentTime());
    }

    [Fact]
    public void GameOverKeepsABetterHighscoreAndItsMenuButtonGoesBackToTheMenu()
    {
        // The saved highscore of 100 beats the 5 scored, so it stays shown and saved and no score
        // is sent.
        PlayerPrefs.SetFloat(".highscore", 100);
        StartGame();
        Sort();
        Host.Wait(31);
        Assert.Equal("Highscore: 100", Get<UnityEngine.UI.Text>("Timer").text);
        Assert.Equal(100, PlayerPrefs.GetFloat(".highscore", 0));
        Assert.False(PlayGamesPlatform.Instance.Scores.ContainsKey("LEADERBOARD_HIGHSCORE_ID"));
        // The game-over menu button returns to the menu within 1.1 s and resets the score to 0,
        // and by then the 30 s played has been saved.
        Host.Click("GameOverMenu");
        Host.Wait(1.1f);
        Assert.NotNull(Find("MainMenu"));
        Assert.Equal(0, Get<Score>("Score").score);
        Assert.Equal(30, Saved(".totalplayedgametime"));
    }

    [Fact]
    public void PlayTimeAndStreakCountOnAcrossLevelsUntilGameOver()
    {
        StartGame();
        Sort();
        Host.Wait(5);
        // The streak covers all 23 level-1 plushes plus one in level 2, which is 22 + 2 = 24. The
        // play time is the seconds used in level 1 plus the full 30 of level 2.
        int streak = Critter.critterCount + 2, seconds = 30 - Timer.GetCurrentTime() + 30;
        ClearLevel();
        Sort();
        Host.Wait(30);
        Assert.Equal(seconds, Saved(".totalplayedgametime"));
        Assert.Equal(seconds, Saved(".longestplaytime"));
        Assert.Equal(streak, Saved(".streak"));
        Assert.Equal(streak, PlayGamesPlatform.Instance.Scores["LEADERBOARD_ID_STREAK"]);
    }
}
