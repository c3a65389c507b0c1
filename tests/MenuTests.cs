/*
 * Tests the menus and saved progress, starting from the splash screen where the engine starts,
 * moving to other scenes with the host's load command and pressing buttons with send. Each test's
 * preferences are in a file of its own, so Host.Start within a test relaunches against the same
 * saved values. That is how the launch, quit and level select tests read what an earlier run
 * wrote.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

// Jobs J1 to J10: menus and saved progress.
public class MenuTests : GameTest
{
    [Fact]
    public void TapOnTheSplashScreenLoadsItsNextScene()
    {
        Assert.Equal("Splash Screen", Scene);
        Run("tap 100 100");
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void StartGoesToTheIntroOnTheFirstLaunchAndToLevelSelectLater()
    {
        // The first start records that the game has launched. After a relaunch on the same
        // preferences, the same button goes to level select instead of the intro.
        Run("load \"Main Menu\"", "send \"Start Button\" onStartFromMainMenu", "wait 0.1");
        Assert.Equal("Intro", Scene);
        Host.Start();
        Run("load \"Main Menu\"", "send \"Start Button\" onStartFromMainMenu", "wait 0.1");
        Assert.Equal("Level Select", Scene);
    }

    [Fact]
    public void IntroShowsItsPromptsThenLoadsLevelSelect()
    {
        // The tap prompt appears between 2.4 s and 2.6 s. A tap shows the second picture with the
        // dialogue manager hidden, and the continue prompt appears between 3.8 s and 4.1 s later.
        // The next tap shows Loading... and loads level select.
        Run("load Intro", "wait 2.4");
        Assert.False(Find("Tap Prompt").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("Tap Prompt").activeSelf);
        Run("tap 100 100");
        Assert.Equal("Intro Picture 2", Get<SpriteRenderer>("Intro Manager").sprite.name);
        Assert.False(Find("StrawBilly Manager").activeSelf);
        Run("wait 3.8");
        Assert.False(Find("Continue Prompt").activeSelf);
        Run("wait 0.3");
        Text prompt = Get<Text>("Continue Prompt");
        Assert.True(prompt.gameObject.activeSelf);
        Run("tap 100 100");
        Assert.Equal("Loading...", prompt.text);
        Assert.Equal("Level Select", Scene);

        // A finger held down is one press; lifting it and touching again is the second.
        Run("load Intro", "wait 2.6", "touch 100 100", "wait 4.5");
        Assert.True(Find("Continue Prompt").activeSelf);
        Assert.Equal("Intro", Scene);
        Run("lift", "wait 0.02", "touch 100 100", "wait 0.02");
        Assert.Equal("Level Select", Scene);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndSettingsOpenOverTheScene()
    {
        // Menu Button from Credits goes to the splash screen. Leaving a paused level for level
        // select sets time scale back to 1. Settings opens with the main menu's Start Button still
        // present, and closing it removes only the settings objects.
        Run("load \"Main Menu\"", "send \"Credits Button\" onCredits", "wait 0.1");
        Assert.Equal("Credits", Scene);
        Run("send \"Menu Button\" onMenu", "wait 0.1");
        Assert.Equal("Splash Screen", Scene);
        Run("load \"Level 1\"", "send \"Pause Button\" TogglePause", "send \"Level Select Button\" onLevelSelect", "wait 0.1");
        Assert.Equal("Level Select", Scene);
        Assert.Equal(1, Time.timeScale);
        Run("load \"Level 1\"", "enter Player \"Exit Door\"", "wait 2.1", "send \"Win Game Button\" onWinGame", "wait 0.1");
        Assert.Equal("Win Credits", Scene);
        Run("load \"Main Menu\"", "send \"Settings Button\" onSettings", "wait 0.1");
        Assert.NotNull(Find("Audio Mix Control"));
        Assert.NotNull(Find("Start Button"));
        Run("send \"Close Button\" onSettingsQuit", "wait 0.1");
        Assert.Null(Find("Audio Mix Control"));
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void LevelSelectShowsLocksBestsAndRatings()
    {
        // For level 1, a score of 3000 with a time of 125.7 rates C, while the same score at time
        // 0 rates A in RuleTests, so time lowers the rating. Level 2 is unlocked but unplayed, so
        // its best score shows dashes. Level 3 is grey and disabled, and sending to its button
        // errors and leaves the scene as it was.
        PlayerPrefs.SetFloat("score1", 3000);
        PlayerPrefs.SetFloat("time1", 125.7f);
        PlayerPrefs.SetInt("levelUnlocked", 2);
        Host.Start();
        Run("load \"Level Select\"", "wait 0.1");
        Assert.Equal("Best Score: 3000", Text("Best Score:"));
        Assert.Equal("Best Time: 02:05", Text("Best Time:"));
        Assert.Equal("RATING: C", Text("Level 1 Rating"));
        Assert.Equal(Color.green, Get<Image>("Level 2 Button").color);
        Assert.True(Get<Button>("Level 2 Button").enabled);
        Assert.Equal("Best Score: -- --", Find("Level 2 Button").transform.Find("Best Score:").GetComponent<Text>().text);
        Assert.Equal(Color.gray, Get<Image>("Level 3 Button").color);
        Assert.Equal(Color.gray, Get<Text>("Level 3 Title").color);
        Assert.False(Get<Button>("Level 3 Button").enabled);
        Assert.StartsWith("error", Host.Run("send \"Level 3 Button\" onCustomLevel \"Level 3\""));
        Run("wait 0.5");
        Assert.Equal("Level Select", Scene);
    }

    [Fact]
    public void ChoosingALevelShowsLoadingAndLoadsItAfterTheDelay()
    {
        // The loading screen and the current level are set at once. The scene changes between 0.35
        // s and 0.45 s after the choice.
        Run("load \"Level Select\"", "send \"Level 1 Button\" onCustomLevel \"Level 1\"", "wait 0.1");
        Assert.True(Find("Loading Screen").activeSelf);
        Assert.Equal(1, Data.currentLevel);
        Run("wait 0.25");
        Assert.Equal("Level Select", Scene);
        Run("wait 0.1");
        Assert.Equal("Level 1", Scene);
    }

    [Fact]
    public void ResetDataClearsTheKeysAndTheDataManager()
    {
        Play(1);
        Run("enter Player \"Exit Door\"", "wait 2.1", "load \"Main Menu\"");
        TimeScoreSingleton old = Data;
        Assert.Equal(2, old.levelUnlocked);
        PlayerPrefs.SetInt("hasGameLaunched", 1);
        // Assert.False(old) uses Unity's object truth test, which is false once the object is
        // destroyed. The reset therefore removes the old manager, and the new one has only level 1
        // unlocked.
        Run("send \"Reset Data Button\" onResetData", "wait 0.1");
        Assert.False(PlayerPrefs.HasKey("hasGameLaunched"));
        Assert.False(old);
        Assert.Equal("Splash Screen", Scene);
        Assert.Equal(1, Data.levelUnlocked);
    }

    [Fact]
    public void QuitSavesProgressThatTheNextLaunchReadsBack()
    {
        Play(1);
        // The win records about 2.2 s (0.1 s at load plus the 2.1 s wait), shown as 00:02, and 100
        // from the coin. Both are read back after the quit and the relaunch.
        Run("enter Player \"Coin 1\"", "enter Player \"Exit Door\"", "wait 2.1", "load \"Main Menu\"", "send \"Quit Button\" onQuitGame");
        Assert.True(Application.isQuitting);
        Host.Start();
        Run("load \"Level Select\"", "wait 0.1");
        Assert.Equal("Best Score: 100", Text("Best Score:"));
        Assert.Equal("Best Time: 00:02", Text("Best Time:"));
        Assert.Equal(2, Data.levelUnlocked);
        Assert.True(Get<Button>("Level 2 Button").enabled);
    }

    [Fact]
    public void OptionsSetTheMixerVolumesAndTheMuteButtonsPickASnapshot()
    {
        // All four groups open at -6.02. A slider at 1 sets 0 and a slider at 0 sets -80. Muting
        // music sets the same snapshot on the snapshot component and on the master mixer.
        Run("load \"Main Menu\"", "send \"Settings Button\" onSettings", "wait 0.1");
        AudioMixControl control = Get<AudioMixControl>("Audio Mix Control");
        foreach (AudioMixerGroup group in new[] { control.audioMasterMixer, control.audioMusicMixer, control.audioSFXMixer, control.audioVOMixer })
        {
            group.audioMixer.GetFloat("volume", out float opened);
            Assert.Equal(-6.02f, opened, 2);
        }
        Run("slide \"Music Slider\" 1", "wait 0.1");
        control.audioMusicMixer.audioMixer.GetFloat("volume", out float music);
        Assert.Equal(0, music, 2);
        Run("slide \"Master Slider\" 0", "wait 0.1");
        control.audioMasterMixer.audioMixer.GetFloat("volume", out float master);
        Assert.Equal(-80, master, 2);
        Run("send \"Music Mute Button\" ToggleMuteSprite");
        Assert.Equal("Muted", Get<Image>("Music Mute Button").sprite.name);
        Assert.Equal("Music Off FX On", Get<SetAudioMixerSnapshot>("PlayerDataManager").currentSnapshot.name);
        Assert.Equal("Music Off FX On", control.audioMasterMixer.audioMixer.currentSnapshot.name);
    }

    [Fact]
    public void CreditsRollUpAndWinCreditsShowerCoinsWhileNoDialogueShows()
    {
        // The roll climbs 1.5 units a second. In Win Credits, no coins have fallen at 4.9 s, and 5
        // to 9 have fallen by 5.1 s. Start mode stops the roll.
        Run("load Credits", "wait 0.1");
        float start = Position("Credits Roll").y;
        Run("wait 1");
        Assert.Equal(start + 1.5f, Position("Credits Roll").y, 2);
        Run("load \"Win Credits\"", "wait 4.9");
        Assert.Null(Find("Coin(Clone)"));
        Run("wait 0.2");
        int coins = Engine.AllObjects.Count(each => each.name == "Coin(Clone)");
        Assert.InRange(coins, 5, 9);
        Run("send \"StrawBilly Manager\" SetStateToStartMode", "wait 0.1");
        float stopped = Position("Credits Roll").y;
        Run("wait 1");
        Assert.Equal(stopped, Position("Credits Roll").y);
    }
}
