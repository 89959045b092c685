/*
 * Drives the menu scene built by Game.Boot, clicking and waiting through the Play helpers. It
 * checks which panels show, which buttons are interactable, label texts, PlayerPrefs and the lines
 * Do returns. PlayerPrefs here live in memory, so many tests call Game.Boot a second time to check
 * what the next load restores: the chosen level, muting, the selected player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>The menu's panels, through scene 0 as the start builds it.</summary>
public class MenuTests : PlayTest
{
    [Fact]
    public void PanelsOpenAndBackStepsBackThenOpensTheExitPanelAtTheRoot()
    {
        Game.Boot();
        Do("click Play", "click Mission");
        Assert.True(Shown("LevelSelection"));
        // Back steps one panel at a time: level list, then mode panel, then main panel.
        Do("click Back");
        Assert.True(Shown("ModePanel"));
        Do("click Back");
        Assert.True(Shown("MainPanel"));
        Assert.Contains("Ad: interstitial", Do("click Exit"));
        Assert.True(Shown("ExitPanel"));
        Assert.False(Shown("MainPanel"));
        // No closes the exit panel. Exit plays an interstitial on every click, and the current
        // panel index ends at 0.
        Do("click No");
        Assert.Contains("Ad: interstitial", Do("click Exit"));
        Assert.Equal(0, UIManager.instance.CurrentActivePanel);
    }

    [Fact]
    public void SkippingALevelOpensTheLevelListOnce()
    {
        Level("Mission", 1);
        Do("click TutorialSkip1");
        // With the network reachable, as Application starts, the skip loads the menu straight onto
        // the level list. Back from there goes to the main panel, and a later Boot opens on the
        // main panel.
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(Shown("LevelSelection"));
        Do("click Back");
        Assert.True(Shown("MainPanel"));
        Game.Boot();
        Assert.True(Shown("MainPanel"));
    }

    [Fact]
    public void LevelButtonsFollowUnlockLevelsUntilAllAreUnlocked()
    {
        PlayerPrefs.SetInt("UnlockLevels", 2);
        Game.Boot();
        Do("click Play", "click Mission");
        // UnlockLevels 2 opens levels 1 to 3, one more than the value, and shows their labels.
        // UnlockAllLevels later opens Level5.
        Assert.True(Interactable("Level1") && Interactable("Level2") && Interactable("Level3"));
        Assert.False(Interactable("Level4"));
        Assert.True(Shown("Level3Label"));
        Assert.False(Shown("Level4Label"));
        Do("call UIManager UnlockAllLevels");
        Game.Boot();
        Do("click Play", "click Mission");
        Assert.True(Interactable("Level5") && Shown("Level5Label"));
        Do("call UIManager DisableLevelsBtn", "call UIManager DisableWeaponBtn");
        Assert.False(UIManager.instance.AllLevelUnlock.gameObject.activeSelf || UIManager.instance.AllWeaponUnlock.gameObject.activeSelf);
    }

    [Fact]
    public void ChoosingALevelSavesItShowsItsTextsAndScrollsToItOnTheNextLoad()
    {
        PlayerPrefs.SetInt("UnlockLevels", 4);
        Game.Boot();
        Do("click Play", "click Mission");
        // Level 1's info shows before any choice. Clicking Level3 stores 3 under "level" and shows
        // 3 grenades and a 300 reward, and the next load sets the scroll bar to 0.5.
        Assert.Equal("Grenades 2", Text("GrenadeInfo"));
        Do("click Level3");
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal("Grenades 3", Text("GrenadeInfo"));
        Assert.Equal("Reward 300", Text("CashInfo"));
        Game.Boot();
        Assert.Equal(0.5f, UIManager.instance.scrolbar.value);
    }

    [Fact]
    public void TheModeAndLevelChosenLoadTheirSceneASecondAfterPlay()
    {
        PlayerPrefs.SetInt("UnlockLevels", 1);
        Game.Boot();
        // UnlockLevels 1 makes Level2 clickable. The scene changes one second after Start, not at
        // 0.9.
        Do("click Play", "click Survival", "click Level2", "click Start", "wait 0.9");
        Assert.Equal("Survival", PlayerPrefs.GetString("Mode"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Do("wait 0.1");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Game.Boot();
        Do("click Exit", "click Yes");
        // Application.Quit here only sets Engine.quit, which is what is checked.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void FreeCashAddsTheRewardOnlyOnline()
    {
        Game.Boot();
        Assert.Contains("Ad: rewarded video", Do("click FreeCash"));
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("500", Text("CashLabel"));
        // The 500 reward comes once: after "offline", a second click leaves the total at 500.
        Do("offline", "click FreeCash");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
    }

    [Fact]
    public void ButtonsPlayTheirClickSounds()
    {
        Game.Boot();
        Assert.Contains("Sound: click", Do("click Play"));
        Assert.Contains("Sound: click2", Do("click Back", "click FreeCash"));
    }

    [Fact]
    public void MutingIsSavedAndRestoredOnTheNextLoad()
    {
        Game.Boot();
        Do("click SoundOn");
        Assert.Equal(0, PlayerPrefs.GetInt("audio"));
        Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
        // While AudioListener.pause is set, the AudioSource here writes no "Sound:" line, so
        // clicks stay silent. The next Boot restores the pause and SoundOff from the audio key.
        Assert.DoesNotContain("Sound:", Do("click Play"));
        Game.Boot();
        Assert.True(AudioListener.pause && Shown("SoundOff"));
        Do("click SoundOff");
        Assert.Equal(1, PlayerPrefs.GetInt("audio"));
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void OnePromoShowsAfterLoadAndOpensItsLink()
    {
        Game.Boot();
        // One of the three promos shows between 1.4 and 1.6 seconds after boot. Clicking it logs
        // an OpenURL line with the store link.
        Do("wait 1.4");
        Assert.False(Shown("AdsPanel"));
        Do("wait 0.2");
        var promos = new[] { "Promo1", "Promo2", "Promo3" }.Where(Shown).ToArray();
        Assert.Single(promos);
        Assert.Contains("OpenURL https://play.google.com/store/apps/", Do("click " + promos[0]));
    }

    [Fact]
    public void APurchaseSuccessKeyHidesThePromos()
    {
        PlayerPrefs.SetString("WeaponPurchase", "Success");
        Game.Boot();
        // With WeaponPurchase set to Success, no promo shows even after two seconds.
        Do("wait 2");
        Assert.False(Shown("AdsPanel"));
    }

    [Fact]
    public void EachListedButtonSendsAnEventNamedAfterIt()
    {
        Game.Boot();
        // Shop sends an "Analytics: Shop" event, while Back sends none.
        Assert.Contains("Analytics: Shop", Do("click Shop"));
        Assert.DoesNotContain("Analytics:", Do("click Back"));
    }

    [Fact]
    public void ThePromoCloseButtonShowsOnlyAfterADelay()
    {
        Game.Boot();
        Do("wait 1.6");
        Assert.True(Shown("AdsPanel"));
        // The close button is hidden at 1.6 seconds and shown at 3.1.
        Assert.False(Shown("AdsClose"));
        Do("wait 1.5");
        Assert.True(Shown("AdsClose"));
        Do("click AdsClose");
        Assert.False(Shown("AdsPanel"));
    }

    [Fact]
    public void SelectingAPlayerShowsTheOtherTwoAfterTwoSecondsAndIsRemembered()
    {
        Game.Boot();
        Assert.True(Shown("SelectScreen") && !Shown("PlayerModel"));
        // The other two show two seconds after the selection, not at 1.9, and the next Boot skips
        // the select screen.
        Do("click SelectPlayer", "wait 1.9");
        Assert.False(Shown("PlayerModel"));
        Do("wait 0.1");
        Assert.True(Shown("PlayerModel") && Shown("PlayerStats") && !Shown("SelectScreen"));
        Game.Boot();
        Assert.True(Shown("PlayerModel") && !Shown("SelectScreen"));
    }

    [Fact]
    public void TransitionsMoveOrScaleOverTheirDurationThenRaiseTheirEndEvents()
    {
        Game.Boot();
        Do("click Settings");
        // The slide menu starts left of -300 and reaches 0 in half a second with a whoosh. The
        // card moves in 0.3 seconds and ends at y = -300, and the pop-up reaches scale 1 with a
        // pop in 0.3 seconds.
        Assert.True(GameObject.Find("SlideMenu").transform.position.x < -300);
        Assert.Contains("Sound: whoosh", Do("wait 0.5"));
        Assert.Equal(0, GameObject.Find("SlideMenu").transform.position.x);
        Do("click CardIn", "wait 0.3");
        Assert.True(Shown("CardInfo"));
        Do("click CardOut", "wait 0.3");
        Assert.False(Shown("CardInfo"));
        Assert.Equal(-300, GameObject.Find("Card").transform.position.y);
        Do("click PopIn");
        Assert.Contains("Sound: pop", Do("wait 0.3"));
        Assert.Equal(1, GameObject.Find("PopUp").transform.localScale.x);
        Do("click SlideOut", "wait 0.5");
        Assert.True(Shown("MainPanel"));
    }
}
