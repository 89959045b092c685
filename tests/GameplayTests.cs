/*
 * Drives the game's level scenes through the Play helpers. Each test loads a mode and level with
 * Level, then acts or waits with Do and Kills. It checks what is shown, label texts, interactable
 * buttons, PlayerPrefs, Time.timeScale and the text that Do and Kills return. Several tests change
 * static state between loads, such as PlayerPrefs, ScoreScript.coins,
 * Application.internetReachability and Social.localUser.authenticated, and later checks depend on
 * those values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>The mission and survival levels, from the menu's choice of mode and level.</summary>
public class GameplayTests : PlayTest
{
    /// <summary>
    /// Read afresh on every use, so after a test loads another level it gives the
    /// GameManager.instance of that load.
    /// </summary>
    static GameManager Manager => GameManager.instance;

    [Fact]
    public void AMissionLevelShowsItsObjectsKillTargetAndGrenades()
    {
        Level("Mission", 2);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Level2") && !Shown("Level1") && !Shown("SurvivalArea"));
        // Level 2's kill target is 4. Level 1's is 3, as the kill test below shows when one kill
        // leaves 2.
        Assert.Equal(("4", "3"), (Text("Zombies"), Text("Grenades")));
        Assert.False(Shown("PausePanel") || Shown("DarkBackdrop"));
        Assert.Equal(1, Time.timeScale);
        // The "Sound: " lines come from the AudioSource here, which writes the clip's name instead
        // of playing it.
        Assert.Contains("Sound: unstoppable", Do("wait 2"));
    }

    [Fact]
    public void ASurvivalLevelShowsItsAreaAndTenGrenades()
    {
        Level("Survival", 1);
        Assert.True(Shown("SurvivalArea") && !Shown("Level1"));
        Assert.Equal(("0", "10"), (Text("Zombies"), Text("Grenades")));
    }

    [Fact]
    public void MissionKillsCountDownToTheTargetWithADeathSoundEverySecondKill()
    {
        Level("Mission", 1);
        // The first kill plays no death sound and the second does, so the sound comes on every
        // even kill.
        Assert.DoesNotContain("zombie-death", Kills(1));
        Assert.Equal(("2", "1"), (Text("Zombies"), Text("Kills")));
        Assert.Contains("zombie-death", Kills(1));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevels"));
        // This third kill meets level 1's target of 3, which raises UnlockLevels from 0 to 1.
        Kills(1);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevels"));
        // A kill past the target leaves the counter at 0 rather than -1 and logs no "Level
        // Complete".
        Assert.DoesNotContain("Level Complete", Kills(1));
        Assert.Equal("0", Text("Zombies"));
    }

    [Fact]
    public void EveryFifteenthSurvivalKillHealsAndShowsTheHealthIcon()
    {
        Level("Survival", 1);
        var player = Manager.FpsPlayer;
        (player.hitPoints, player.maxHitPoints) = (50, 500);
        Kills(14);
        Assert.Equal(50, player.hitPoints);
        // Only the fifteenth kill heals: 50 + 100 = 150, with the "unstoppable" sound.
        Assert.Contains("Sound: unstoppable", Kills(1));
        Assert.Equal("15", Text("Kills"));
        Assert.Equal(150, player.hitPoints);
        Assert.True(Shown("HealthPlus"));
        Do("wait 4");
        Assert.False(Shown("HealthPlus"));
    }

    [Fact]
    public void AWonLevelShowsTheBannerThenTheResultAndStopsTime()
    {
        Level("Mission", 1);
        ScoreScript.coins = 30;
        Kills(3);
        // The banner comes two seconds after the winning kill: at 1.9 it is still hidden, at 2.0
        // it shows. After 6.5 more seconds (8.5 in all), the result panel replaces it with a video
        // ad, and its reward shows the 30 coins set above.
        Do("wait 1.9");
        Assert.False(Shown("MissionComplete"));
        Assert.Contains("Sound: mission-complete", Do("wait 0.1"));
        Assert.True(Shown("MissionComplete"));
        Assert.Contains("Ad: video", Do("wait 6.5"));
        Assert.True(Shown("ResultPanel") && !Shown("MissionComplete"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("30", Text("ResultPanel/Reward"));
    }

    [Fact]
    public void ReplayingALevelUnlocksNothingMore()
    {
        PlayerPrefs.SetInt("UnlockLevels", 3);
        Level("Mission", 1);
        // Winning level 1 would unlock 1, which is below the stored 3, so the value stays at 3.
        Kills(3);
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockLevels"));
    }

    [Fact]
    public void LevelFourReportsAnAchievementOnlyForASignedInPlayer()
    {
        Level("Mission", 4);
        // Level 4's target is 6 kills.
        Assert.DoesNotContain("ReportProgress", Kills(6));
        Level("Mission", 4);
        // Signing in after the load but before the kills is enough, so the signed-in state is read
        // at the win.
        Social.localUser.authenticated = true;
        Assert.Contains("ReportProgress ACHIEVEMENT_DESTROYER_ID 100", Kills(6));
    }

    [Fact]
    public void AFailStopsTimeAndShowsTheFailPanelsWithSkipOnlyInAMissionOnline()
    {
        Level("Mission", 1);
        Do("call GameManager levelfail");
        // Time stops at once, but the fail panels wait half a second and the revive offer about
        // 1.1 seconds.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shown("Crosshair") || Shown("FailPanel"));
        Do("wait 0.5");
        Assert.True(Shown("FailPanel") && Shown("DarkBackdrop") && !Shown("ReviveOffer"));
        Do("wait 0.6");
        Assert.True(Shown("ReviveOffer") && Interactable("SkipLevel"));
        Level("Survival", 1);
        // In survival a fail plays a video ad within 1.2 seconds and leaves SkipLevel disabled.
        // Offline, a mission's SkipLevel is disabled too.
        Assert.Contains("Ad: video", Do("call GameManager levelfail", "wait 1.2"));
        Assert.False(Interactable("SkipLevel"));
        Level("Mission", 1);
        Application.internetReachability = NetworkReachability.NotReachable;
        Do("call GameManager levelfail", "wait 1.2");
        Assert.False(Interactable("SkipLevel"));
    }

    [Fact]
    public void PauseFreezesTimeAndResumeMainAndRestartLeaveIt()
    {
        Level("Mission", 1);
        ScoreScript.coins = 40;
        int cash = PlayerPrefs.GetInt("TotalCash");
        Do("click pause");
        Assert.True(Shown("PausePanel") && !Shown("Crosshair"));
        Assert.Equal(0, Time.timeScale);
        // Pausing adds the 40 coins to TotalCash. The later checks show that resuming and
        // restarting add nothing more.
        Assert.Equal(cash + 40, PlayerPrefs.GetInt("TotalCash"));
        Do("click Resume");
        Assert.True(Shown("Crosshair") && !Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Do("click pause", "click PausePanel/Restart");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(cash + 40, PlayerPrefs.GetInt("TotalCash"));
        Do("click pause", "click PausePanel/Main");
        Assert.True(Shown("MainPanel"));
    }

    [Fact]
    public void NextAfterAWinReturnsToTheLevelList()
    {
        Level("Mission", 1);
        Kills(3);
        // 8.5 seconds covers the 2-second banner and the 6.5 seconds to the result panel. Level2
        // is open because the win set UnlockLevels to 1.
        Do("wait 8.5", "click Next");
        Assert.True(Shown("LevelSelection"));
        Assert.True(Interactable("Level2"));
    }

    [Fact]
    public void SkippingAfterAFailUnlocksTheNextLevelOnlineOnly()
    {
        Level("Mission", 1);
        Application.internetReachability = NetworkReachability.NotReachable;
        Do("click TutorialSkip1");
        // Offline the tutorial skip does nothing and the scene stays Level1. Online it goes to the
        // menu, as the menu tests show.
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Do("call GameManager levelfail", "wait 1.2");
        // Online, SkipLevel after a fail plays a rewarded video, unlocks level 1 and opens the
        // level list.
        Assert.Contains("Ad: rewarded video", Do("click SkipLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.True(Shown("LevelSelection"));
    }

    [Fact]
    public void ReviveRestoresHealthAndTimeOnlineOnly()
    {
        Level("Survival", 1);
        Manager.FpsPlayer.hitPoints = 0;
        Do("call GameManager levelfail", "wait 1.2");
        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, Yes changes nothing: the panels stay and time stays stopped.
        Do("click Yes");
        Assert.True(Shown("FailPanel") && Shown("DarkBackdrop"));
        Assert.Equal(0, Time.timeScale);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Online, Yes restores 100 hit points from 0, resumes time, hides the panels and plays the
        // ambience sound.
        Assert.Contains("Sound: ambience", Do("click Yes"));
        Assert.False(Shown("FailPanel") || Shown("ReviveOffer") || Shown("DarkBackdrop"));
        Assert.Equal(100, Manager.FpsPlayer.hitPoints);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GrenadesLeftNeverFallBelowZero()
    {
        Level("Mission", 1);
        Do("call GameManager _TotalGrenade");
        // Mission 1 starts with 2 grenades, so uses take it to 1, then 0, and a further use stays
        // at 0. Survival starts with 10, so three uses leave 7.
        Assert.Equal("1", Text("Grenades"));
        Do("call GameManager _TotalGrenade", "call GameManager _TotalGrenade");
        Assert.Equal("0", Text("Grenades"));
        Level("Survival", 1);
        Do("call GameManager _TotalGrenade", "call GameManager _TotalGrenade", "call GameManager _TotalGrenade");
        Assert.Equal("7", Text("Grenades"));
    }

    [Fact]
    public void WavesStartAfterTheirKillsAndEndAtTheLevelsTotal()
    {
        Level("Mission", 4);
        // The first wave's objects show at once, and the banner with counter 1 shows after a
        // second.
        Assert.True(Shown("Wave1") && !Shown("WaveBanner"));
        Do("wait 1");
        Assert.True(Shown("WaveBanner") && Text("WaveCounter") == "1");
        Kills(2);
        Do("wait 1");
        // Two kills end wave 1. The alert shows a second later, the counter reads 2 four seconds
        // after that, and Wave2 shows five seconds later still.
        Assert.True(Shown("AlertSign"));
        Do("wait 4");
        Assert.Equal("2", Text("WaveCounter"));
        Do("wait 5");
        Assert.True(Shown("Wave2"));
        Kills(1);
        Do("wait 10");
        // Wave 2 also needs two kills: after one, ten seconds bring no Wave3, but after the second
        // kill it shows.
        Assert.False(Shown("Wave3"));
        Kills(1);
        Do("wait 10");
        Assert.True(Shown("Wave3"));
        // These two kills make 2 + 1 + 1 + 2 = 6, level 4's target, which completes the waves and
        // hides the banner and the alert.
        Assert.Contains("WaveComplete", Kills(2));
        Assert.False(Shown("WaveBanner") || Shown("AlertSign"));
    }

    [Fact]
    public void TutorialStepsHideOnceAndStayHiddenOnLaterLoads()
    {
        Level("Mission", 1);
        Do("click next1");
        // The first step's Next hides BlackPanel1 and Arrow2 but leaves BlackPanel3, and the
        // restart shows that this holds on the next load.
        Assert.False(Shown("BlackPanel1") || Shown("Arrow2"));
        Assert.True(Shown("BlackPanel3"));
        Do("click pause", "click PausePanel/Restart", "wait 0.1");
        Assert.False(Shown("BlackPanel1") || Shown("Arrow2"));
        Assert.True(Shown("BlackPanel3"));
        Do("click next2");
        Assert.False(Shown("BlackPanel3") || Shown("Arrow4"));
        Do("click pause", "click PausePanel/Restart", "wait 0.1");
        // After both steps a fresh load hides every tutorial piece, both skip buttons included.
        Assert.False(Shown("BlackPanel1") || Shown("Arrow1") || Shown("TutorialSkip1") || Shown("TutorialSkip2"));
    }

    [Fact]
    public void AHeadshotShowsItsPanelForASecond()
    {
        Level("Mission", 1);
        Do("call HeadShot HeadShotPanel");
        Assert.True(Shown("HeadShotPanel"));
        Do("wait 1");
        Assert.False(Shown("HeadShotPanel"));
    }

    [Fact]
    public void TheDamageArrowTurnsTowardTheHitForTwoSeconds()
    {
        Level("Mission", 1);
        Do("call DamageIndicator indicatorArrow Enemy");
        var arrow = GameObject.Find("IndicatorArrow").transform;
        // The arrow's up vector ends at y = -1, so the Enemy hit turns it 180 degrees.
        Assert.Equal(-1, (arrow.rotation * Vector3.up).y, 3);
        Do("wait 2");
        Assert.False(Shown("IndicatorArrow"));
    }

    [Fact]
    public void GetHitAngleIsTheSignedYawOfTheIncomingHit()
    {
        var player = new GameObject("Player").transform;
        var indicator = new GameObject("Indicator").AddComponent<IndicatorDamage>();
        // The player sits at the origin facing +z with no rotation. A hit from straight ahead
        // gives 180, and one from -x gives 90.
        Assert.Equal(180, indicator.GetHitAngle(player, new Vector3(0, 0, 1)), 3);
        Assert.Equal(90, indicator.GetHitAngle(player, new Vector3(-1, 0, 0)), 3);
    }

    [Fact]
    public void TheWeaponsKeyPicksTheControlRig()
    {
        PlayerPrefs.SetString("Weapons", "Exective");
        Level("Mission", 1);
        // "Exective" selects the weapons rig, which shows with its UI after 0.2 seconds.
        // Controller1 switches to the camera rig, and "Assault" loads with the camera rig.
        Do("wait 0.2");
        Assert.True(Shown("WeaponsRig") && Shown("WeaponsRigUI") && !Shown("CameraRig"));
        Do("call FlameThrower FlamOn");
        Assert.True(Shown("Flame"));
        Do("call FlameThrower FlamOff");
        Assert.False(Shown("Flame"));
        Do("click Controller1");
        Assert.True(Shown("CameraRig") && Shown("CameraRigUI") && !Shown("WeaponsRig"));
        PlayerPrefs.SetString("Weapons", "Assault");
        Level("Mission", 1);
        Assert.True(Shown("CameraRig") && !Shown("WeaponsRig"));
    }

    [Fact]
    public void TheCoinCounterShowsAndSavesTheCoins()
    {
        Level("Mission", 1);
        Do("coins 7");
        Assert.Equal("7", Text("CoinCounter"));
        Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void DissolvingLowersTheProgressEveryHalfSecond()
    {
        Level("Mission", 1);
        var material = GameObject.Find("Zombie").GetComponent<SkinnedMeshRenderer>().material;
        Assert.Equal(1, material.GetFloat("_Progress"));
        Do("call Zombie _dissolveMaterial", "wait 0.5");
        // Progress starts at 1 and drops by 0.05 every half second: 0.95, then 0.9.
        Assert.Equal(0.95f, material.GetFloat("_Progress"), 3);
        Do("wait 0.5");
        Assert.Equal(0.9f, material.GetFloat("_Progress"), 3);
    }

    [Fact]
    public void AZombieWalksOneRandomHeading()
    {
        Level("Mission", 1);
        var zombie = GameObject.Find("Zombie").transform;
        var start = zombie.position;
        Do("wait 1");
        var step = zombie.position - start;
        // The heading is random, so only the step's height of 0 and its length of about 2.5 in one
        // second are checked.
        Assert.Equal(0, step.y);
        Assert.Equal(2.5f, step.magnitude, 1);
    }
}
