/*
 * Drives the main menu through scripted input and checks the stored preferences, visible objects
 * and labels that the shops, the gun carousel, the training hints and the mission menu leave
 * behind. Each test seeds PlayerPrefs, then calls Game.Boot so the menu starts from those keys,
 * then issues clicks, key presses, named calls and waits through Do. Booting again after a change
 * checks what survives a reload. The helpers keep the order: keys are written before the boot, and
 * the carousel is opened only after it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>The menu's shops, the gun carousel, training and the mission menu.</summary>
public class ShopTests : PlayTest
{
    /// <summary>
    /// Sets the stored cash and then boots, so the menu starts with that amount.
    /// </summary>
    static void Cash(int total)
    {
        PlayerPrefs.SetInt("TotalCash", total);
        Game.Boot();
    }

    [Fact]
    public void TheShopSelectsTheFirstGunAndBuysALockedOneWithEnoughCashOnly()
    {
        // Buying the 500 gun from 1000 leaves 500, which the test later expects to be too little
        // for the ShotGun.
        Cash(1000);
        Do("click Shop");
        // Opening the shop before any choice stores weapon 4 and shows the first LevelsGuns entry.
        Assert.Equal(4, PlayerPrefs.GetInt("Weapon"));
        Assert.True(ShopMenu.instance.LevelsGuns[0].activeSelf);
        Assert.False(Interactable("AK47"));
        Do("click AK47Lock");
        Assert.True(Shown("AK47Image"));
        Assert.Equal(45, ShopMenu.instance.PropertiesBar[0].value);
        Assert.Equal("Price: 500", Text("PriceText"));
        Do("click BuyAK47");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("500", Text("CashLabel"));
        // A purchase also selects the gun: weapon 5, kind Assault, and the next LevelsGuns entry
        // becomes active.
        Assert.Equal((5, "Assault"), (PlayerPrefs.GetInt("Weapon"), PlayerPrefs.GetString("Weapons")));
        Assert.True(Interactable("AK47") && !Shown("AK47Lock") && ShopMenu.instance.LevelsGuns[1].activeSelf);
        Do("click ShotGunLock", "click BuyShotGun");
        Assert.True(Shown("NotEnoughCash"));
        // The refused purchase leaves both the cash and the ShotGun key unchanged.
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("ShotGun"));
    }

    [Fact]
    public void ChoosingAnOwnedGunSavesItsKindAndIsShownOnTheNextLoad()
    {
        Game.Boot();
        // UnlockAllWeapon is called directly so every gun can be chosen without cash.
        Do("click Shop", "call ShopPanel UnlockAllWeapon", "click M4");
        Assert.Equal((6, "Assault"), (PlayerPrefs.GetInt("Weapon"), PlayerPrefs.GetString("Weapons")));
        Do("click RailGun", "click FlamGun");
        Assert.Equal((2, "Exective"), (PlayerPrefs.GetInt("AssaultWeapon"), PlayerPrefs.GetString("Weapons")));
        // The reboot checks that the saved choice decides the active entry: index 7, not index 3
        // as for the M4.
        Game.Boot();
        Do("click Shop");
        Assert.True(ShopMenu.instance.LevelsGuns[7].activeSelf);
        Assert.False(ShopMenu.instance.LevelsGuns[3].activeSelf);
    }

    [Fact]
    public void AGunBoughtBeforeAnyChoiceStaysSelectedAfterAReload()
    {
        // 1200 covers the M4, and buying it before any gun was chosen must still keep weapon 6
        // across the reboot.
        Cash(1200);
        Do("click Shop", "click M4Lock", "click BuyM4");
        Game.Boot();
        Do("click Shop");
        Assert.Equal(6, PlayerPrefs.GetInt("Weapon"));
        Assert.True(ShopMenu.instance.LevelsGuns[3].activeSelf);
    }

    [Fact]
    public void WeaponSelectionBuysWithEnoughCashReportsTheAchievementAndEquips()
    {
        // 600 is refused for the ShotGun but covers the AK47 at 500, leaving 100.
        Cash(600);
        Do("click Armory", "click ShotGunLock");
        Assert.False(Shown("Equip"));
        Do("click BuyShotGun");
        Assert.True(Shown("NotEnoughCash"));
        // Do returns the output of its steps, so the test can look for the achievement report.
        Assert.Contains("Achievement: YOUR_ACHIEVEMENT_ID_AK47", Do("click AK47Lock", "click BuyAK47"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("100", Text("CashLabel"));
        Do("click AK47");
        Assert.Equal(5, PlayerPrefs.GetInt("Weapon"));
        Do("click Equip");
        Assert.True(Shown("MainPanel"));
    }

    /// <summary>
    /// Sets each given key to 1 before booting, so training and shop flags are in place when the
    /// menu starts.
    /// </summary>
    static void Launch(params string[] keys)
    {
        foreach (var key in keys) PlayerPrefs.SetInt(key, 1);
        Game.Boot();
    }

    static void Carousel(params string[] keys)
    {
        Launch(keys);
        Do("click Guns");
    }

    [Fact]
    public void TheCarouselBuysAGunWithANewPlayersCoinsAndSelectsIt()
    {
        // With no keys set, a new player's coins buy the 200 gun and leave 300. That is too few
        // for the Minigun, which then shows NotEnough instead of the popup.
        Carousel();
        Do("click NextGun");
        Assert.True(Shown("SMGModel") && Shown("BuyButton") && !Shown("SelectButton"));
        Assert.Equal("40%", Text("PowerText"));
        Do("click BuyButton");
        Assert.Equal("Do You Want To Buy This Gun For 200", Text("BuyPopUpText"));
        Do("click BuyYes", "click SelectButton");
        Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("300", Text("CoinsText"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentSelectedGun"));
        Do("click MinigunButton", "click BuyButton");
        Assert.True(Shown("NotEnough"));
        Assert.False(Shown("BuyPopUp"));
    }

    [Fact]
    public void TheCarouselWrapsAtBothEnds()
    {
        // Going back from the first gun lands on the last, and going forward from there returns to
        // the Revolver.
        Carousel();
        Do("click PreviousGun");
        Assert.True(Shown("MinigunModel"));
        Do("click NextGun");
        Assert.True(Shown("RevolverModel"));
    }

    [Fact]
    public void TheCarouselShowsItsModelsAgainAfterAnEscape()
    {
        Game.Boot();
        Do("click Missions", "key Escape", "click Guns");
        Assert.True(Shown("RevolverModel"));
    }

    [Fact]
    public void ALockedGunShowsNeitherSelectNorBuyOnceBuyingIsNotYetOpen()
    {
        // With SecondTimeDone set, a locked gun offers neither button and shows BuyNotAvailableYet
        // instead.
        Carousel("SecondTimeDone");
        Assert.True(Shown("SelectButton"));
        Do("click NextGun");
        Assert.False(Shown("SelectButton") || Shown("BuyButton"));
        Assert.True(Shown("BuyNotAvailableYet"));
    }

    [Fact]
    public void BuyingTheM4A1AndTheSniperFinishTheirTrainingSteps()
    {
        // FirstTimeDone shows Hint2. Buying the M4A1 records SecondTimeDone, selects gun 4 and
        // moves on to the mission levels.
        Carousel("FirstTimeDone");
        Assert.True(Shown("Hint2"));
        Assert.Contains("Sound: thats-a-beauty", Do("click M4A1Button", "click BuyButton", "click BuyYes"));
        Assert.True(PlayerPrefs.HasKey("SecondTimeDone"));
        Assert.False(Shown("Hint2"));
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentSelectedGun"));
        Assert.True(Shown("MissionLevels"));
        // With BuySniper set, the boot enters the sniper step: the sniper is shown and the
        // revolver button is disabled.
        PlayerPrefs.SetInt("Coins", 1000);
        PlayerPrefs.SetInt("BuySniper", 1);
        Game.Boot();
        Assert.True(Shown("SniperHint") && Shown("SniperModel") && Interactable("SniperButton"));
        Assert.False(Interactable("RevolverButton"));
        Assert.Contains("Sound: solid", Do("click BuyButton", "click BuyYes"));
        // Buying the sniper ends training: TrainingDone is Ok and BuySniper is deleted.
        Assert.Equal("Ok", PlayerPrefs.GetString("TrainingDone"));
        Assert.False(PlayerPrefs.HasKey("BuySniper") || Shown("SniperHint"));
    }

    [Fact]
    public void TrainingGroupsFollowTheirKeys()
    {
        Carousel();
        Assert.True(Shown("Hint1") && Interactable("MissionButton"));
        Assert.False(Shown("Hint2") || Shown("ChallengeHint") || Shown("GenericMissions"));
        // Each boot rereads the keys, so adding PlayChallengeMode and FirstTimeDone swaps Hint1
        // for the challenge hints and sets the background's red channel to 0.5.
        Launch("PlayChallengeMode", "FirstTimeDone");
        Assert.True(Shown("ChallengeHint") && Shown("Hint2") && Shown("ChallengePanel"));
        Assert.False(Shown("Hint1") || TrainerMainMenu.Instance.MissionButton.interactable);
        Assert.Equal(0.5f, TrainerMainMenu.Instance.BgImage.color.r);
        PlayerPrefs.SetInt("ShowGeneric", 1);
        Game.Boot();
        Assert.True(Shown("MissionLevels") && Shown("GenericMissions"));
        // With TrainingDone set, the hints and generic missions stay hidden even though the other
        // keys remain.
        PlayerPrefs.SetInt("TrainingDone", 1);
        Game.Boot();
        Assert.False(Shown("Hint2") || Shown("ChallengeHint") || Shown("GenericMissions"));
    }

    [Fact]
    public void TheMissionMenuOpensALevelAndLoadsItsScene()
    {
        Game.Boot();
        Do("click Missions", "click Generic", "click 4");
        Assert.True(Shown("LevelInfo"));
        Do("click MissionBack");
        Assert.True(Shown("MissionLevels"));
        // Button 4 loads the scene Level3, shows the Level4 object and sets 6 zombies and 4
        // grenades. The short wait lets the load finish first.
        Do("click 4", "click StartMission", "wait 0.02");
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Level4") && !Shown("Level3"));
        Assert.Equal(("6", "4"), (Text("Zombies"), Text("Grenades")));
        Game.Boot();
        // Button 2 loads Level2, so scene names do not follow a fixed offset from the button
        // number.
        Do("click Missions", "click Generic", "click 2", "click StartMission");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapeStepsBackAndQuitsAtTheRoot()
    {
        Game.Boot();
        // The first Escape returns to MissionHome without quitting, and a second Escape at the
        // root sets Engine.quit.
        Do("click Missions", "key Escape 0.1");
        Assert.True(Shown("MissionHome"));
        Assert.False(Engine.quit);
        Do("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelStatusUnlocksOnlySavedLevels()
    {
        Game.Boot();
        // Level1 is saved after the boot, so LevelStatus is called directly to apply it. Only
        // level 2 becomes interactable, not level 1 or 3.
        PlayerPrefs.SetInt("Level1", 1);
        Do("call MissionMenu LevelStatus", "click Missions", "click Generic");
        Assert.True(Interactable("2"));
        Assert.False(Interactable("1") || Interactable("3"));
    }
}
