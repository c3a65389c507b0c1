/*
 * Tests the shared rules: ratings, time and score text, best records, retries, mute snapshots,
 * countdown resets, damage, grapple refusal and the single data manager. Most tests set data
 * directly, then wait briefly so that the displays update before they are read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void RatingFollowsEachLevelsThresholds()
    {
        Run("load \"Level Select\"");
        // On level 1, 1500 is C, 1501 to 2000 is B, 2001 to 3000 is A and above 3000 is S. A score
        // of 3400 at 90 s drops to B, so a longer time lowers the rating.
        foreach ((int level, float score, float time, string rating) in new[]
        {
            (1, 1500f, 0f, "C"), (1, 1501f, 0f, "B"), (1, 2000f, 0f, "B"), (1, 2001f, 0f, "A"), (1, 3000f, 0f, "A"), (1, 3001f, 0f, "S"), (1, 3400f, 90f, "B"),
            (2, 4000f, 0f, "C"), (2, 4001f, 0f, "B"), (2, 6001f, 0f, "A"), (2, 8001f, 0f, "S"),
            (3, 4000f, 0f, "C"), (3, 6000f, 0f, "B"), (3, 8000f, 0f, "A"), (3, 10000f, 0f, "S"),
        })
        {
            Data.PlayerScores[level] = score;
            Data.PlayerTimes[level] = time;
            Assert.Equal(rating, Get<LevelSelectDisplay>("Level " + level + " Button").CalculateRating());
        }
    }

    [Fact]
    public void TimesShowAsMinutesAndSecondsOnTheHudSummaryAndLevelSelect()
    {
        Play(1);
        // Minutes are the whole seconds over 60, with no hours field: 125.7 gives 2 min 5 s, shown
        // as 02:05, and 3725 gives 62:05.
        foreach ((float seconds, string text) in new[] { (9.2f, "00:09"), (125.7f, "02:05"), (3725f, "62:05") })
        {
            Data.elapsedTime = seconds;
            Run("wait 0.02");
            Assert.Equal(text, Text("Time Text"));
        }
        Run("enter Player \"Exit Door\"", "wait 2.1");
        // A value of 601 set after the win appears as 10:01 on the summary and as the best time on
        // level select.
        Data.elapsedTime = 601;
        Run("wait 0.02");
        Assert.Equal("\n Time: \n10:01", Text("Time"));
        Run("load \"Level Select\"", "wait 0.02");
        Assert.Equal("Best Time: 10:01", Text("Best Time:"));
    }

    [Fact]
    public void ScoreShowsInThousandsFromTenThousand()
    {
        Play(1);
        // 12600 shows as 13K, so thousands are rounded to the nearest, while 9999 is shown in
        // full.
        foreach ((float score, string text) in new[] { (9999f, "9999"), (10000f, "10K"), (12600f, "13K") })
        {
            Data.currentScore = score;
            Run("wait 0.02");
            Assert.Equal(text, Text("Score Text"));
        }
    }

    [Fact]
    public void BestTimeAndScoreAreKeptOnlyWhenBetterAndAFirstClearUnlocks()
    {
        Play(1);
        // The runs take about 3.2 s, 2.2 s and 3.2 s. The second run is faster, so its time
        // becomes the best, while its score of 0 leaves the best of 100 in place. The third run
        // scores 200 but is slower, so only the best score changes.
        Run("enter Player \"Coin 1\"", "wait 1", "enter Player \"Exit Door\"", "wait 2.1");
        float firstTime = Data.PlayerTimes[1];
        Play(1);
        Run("enter Player \"Exit Door\"", "wait 2.1");
        Assert.True(Data.PlayerTimes[1] < firstTime);
        Assert.Equal(100, Data.PlayerScores[1]);
        Assert.Equal(2, Data.levelUnlocked);
        float bestTime = Data.PlayerTimes[1];
        Play(1);
        Run("enter Player \"Coin 1\"", "enter Player \"Coin 2\"", "wait 1", "enter Player \"Exit Door\"", "wait 2.1");
        Assert.Equal(bestTime, Data.PlayerTimes[1]);
        Assert.Equal(200, Data.PlayerScores[1]);
        Assert.Equal(2, Data.levelUnlocked);
    }

    [Fact]
    public void RetryRestoresTheStartingTimeAndScoreOnlyWhileTheClockCounts()
    {
        Play(1);
        Run("enter Player \"Coin 1\"", "wait 1", "load \"Level 2\"");
        // Level 2 starts with level 1's 100 carried over and records its starting clock in
        // timeOnReload. A retry mid-level restores both values, but a retry from the summary
        // starts again from 0.
        float levelStart = Data.timeOnReload;
        Run("enter Player \"Coin 1\"", "wait 1");
        Assert.Equal(200, Data.currentScore);
        Run("send \"Pause Button\" TogglePause", "send \"Retry Button\" onRetry", "wait 0.02");
        Assert.Equal(100, Data.currentScore);
        Assert.Equal(levelStart, Data.elapsedTime, 1);
        Run("enter Player \"Exit Door\"", "wait 2.1", "send \"Summary Retry Button\" onRetry", "wait 0.02");
        Assert.Equal(0, Data.currentScore);
        Assert.True(Data.elapsedTime < 0.1f);
    }

    [Fact]
    public void MuteButtonsPickOneOfFourSnapshots()
    {
        Run("load \"Main Menu\"", "send \"Settings Button\" onSettings", "wait 0.02");
        // Both channels start on, and each press flips one channel. The snapshot name gives the
        // pair of states, so after two presses the music button shows unmuted again.
        foreach ((string button, string snapshot) in new[]
        {
            ("Effects Mute Button", "Music On FX Off"), ("Music Mute Button", "Music Off FX Off"),
            ("Effects Mute Button", "Music Off FX On"), ("Music Mute Button", "Music On FX On"),
        })
        {
            Run("send \"" + button + "\" ToggleMuteSprite");
            Assert.Equal(snapshot, Get<SetAudioMixerSnapshot>("PlayerDataManager").currentSnapshot.name);
        }
        Assert.Equal("Unmuted", Get<UnityEngine.UI.Image>("Music Mute Button").sprite.name);
    }

    [Fact]
    public void CountdownResetsOnADeathAndOnAWin()
    {
        Play(1);
        // A death clears the countdown at once. After a win the countdown still shows at first,
        // and by 2.1 s later it is cleared and the tint is off.
        Run("enter Player \"Escape Trigger\"", "wait 2");
        Assert.NotEqual("", Text("CountdownClock"));
        Run("hit Player \"Buzz Saw\"", "wait 0.02");
        Assert.False(Get<CountdownTime>("CountdownClock").beginCountdown);
        Assert.Equal("", Text("CountdownClock"));
        Run("wait 0.5", "enter Player \"Escape Trigger\"", "wait 2", "enter Player \"Exit Door\"", "wait 0.02");
        Assert.NotEqual("", Text("CountdownClock"));
        Run("wait 2.1");
        Assert.Equal("", Text("CountdownClock"));
        Assert.False(Get<UnityEngine.UI.Image>("Tint").enabled);
    }

    [Fact]
    public void DamageNeverTakesHealthBelowZero()
    {
        Play(1);
        Health health = Get<Health>("Player");
        // Health starts at 3. One damage leaves 2, and five more stop at 0 rather than -3.
        health.Damage(1);
        Assert.Equal(2, health.health);
        health.Damage(5);
        Assert.Equal(0, health.health);
    }

    [Fact]
    public void TouchGrappleIsRefusedThroughAWallAndWhileAnotherPointHolds()
    {
        Play(1);
        // The refused grapple still sets the vine's x to -1.75, but the player stays at the
        // origin. The vine is off in each of three frames of about 17 ms after 0.35 s of holding.
        Run("touch " + Pixel("Grapple Point 2"), "wait 0.05");
        Assert.Equal(-1.75f, Get<LineRenderer>("PivotVine").positions[0].x, 2);
        Assert.Equal(Vector3.zero, Position("Player"));
        // A finger held on the blocked point plays the failed vine once.
        Run("wait 0.3");
        for (int frame = 0; frame < 3; frame++)
        {
            Run("wait 0.017");
            Assert.False(Find("PivotVine").activeSelf);
        }
        // While the mouse holds Grapple Point 1, a touch on Grapple Point 3 leaves point 1 current
        // and point 3 not grappling.
        Run("lift", "wait 0.2", "press " + Pixel("Grapple Point 1"), "wait 0.05", "touch " + Pixel("Grapple Point 3"), "wait 0.05");
        Assert.Equal(Find("Grapple Point 1"), Get<PlayerGrappleManager>("Player").currentGrapplePoint);
        Assert.Equal("False", Host.Run("get \"Grapple Point 3\" GrapplePoint.isGrappling").Trim());
    }

    [Fact]
    public void ADuplicateDataManagerDestroysItself()
    {
        // The first manager stays the only PlayerDataManager across two scene loads and keeps
        // levelUnlocked at 3. Settings loading over the main menu still leaves exactly one.
        TimeScoreSingleton first = Data;
        first.levelUnlocked = 3;
        foreach (string scene in new[] { "Level 1", "Main Menu" })
        {
            Run("load \"" + scene + "\"", "wait 0.02");
            Assert.Same(first, Engine.AllObjects.Single(each => each.name == "PlayerDataManager").GetComponent<TimeScoreSingleton>());
        }
        Run("send \"Settings Button\" onSettings", "wait 0.02");
        Assert.Single(Engine.AllObjects, each => each.name == "PlayerDataManager");
        Assert.Equal(3, Data.levelUnlocked);
    }
}
