// Scene 0, the menu, built in code the way the editor would hold it: src/'s components on
// their objects, plain values in their fields, each button wired to what the scene calls.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MenuScene
{
    public static void Build()
    {
        // This root object carries the AudioSource, the UIManager and, below it, the cash label
        // and every menu panel.
        var canvas = Make.Ui("UIManager");
        canvas.AddComponent<AudioSource>();
        var ui = canvas.AddComponent<UIManager>();
        ui.ClickSound = Make.Clip("click");
        ui.ClickSound2 = Make.Clip("click2");
        ui.RewardedCash = 500;
        ui.RewardText = Make.Label("CashLabel", canvas);
        Make.Obj("AdCallBacks").AddComponent<AdCallBacks>();
        var menu = Make.Obj("MainMenu").AddComponent<MainMenu>();

        // The order fixes each panel's index, from MainPanel at 0 to ExitPanel at 7. Deeper, Open,
        // the Back loop and every panels[i] below use these numbers, so reordering the names
        // rewires the buttons.
        var panels = new[] { "MainPanel", "ModePanel", "LevelSelection", "LoadingPanel", "ShopPanel", "WeaponSelectionPanel", "SettingsPanel", "ExitPanel" }
            .Select(name => Make.Ui(name, canvas)).ToArray();
        ui.Refrences = panels;
        // Both helpers enable the panel first, because listeners run in the order they were added.
        // Deeper then calls PanelIncreament, while Open calls SetManualpanelActive(1); Play and
        // the mode buttons use Deeper, and Shop, Armory and Settings use Open.
        UnityAction Deeper(int panel) => () => { ui.EnablePanels(panel); ui.PanelIncreament(); };
        UnityAction Open(int panel) => () => { ui.EnablePanels(panel); ui.SetManualpanelActive(1); };
        // Back buttons go on Mode, LevelSelection, Shop, WeaponSelection and Settings. The main,
        // loading and exit panels get none. Each Back button runs ui.Back and then ui.OnClick.
        foreach (int i in new[] { 1, 2, 4, 5, 6 }) Make.Button("Back", panels[i], ui.Back, ui.OnClick);

        // The main panel. The two unlock-all buttons follow a store purchase, and no store is here.
        var main = panels[0];
        // Only these five buttons go to AnalyticsManager.Buttons, so Exit and the unlock buttons
        // are left out. FreeCash plays OnClick2 where the others play OnClick.
        var mainButtons = new[]
        {
            Make.Button("Play", main, Deeper(1), ui.OnClick),
            Make.Button("Shop", main, Open(4), ui.OnClick),
            Make.Button("Armory", main, Open(5), ui.OnClick),
            Make.Button("Settings", main, Open(6), ui.OnClick),
            Make.Button("FreeCash", main, ui.RewardedVideo, ui.OnClick2),
        };
        // Exit does not open ExitPanel directly; it makes the same ui.Back call as the Back
        // buttons.
        Make.Button("Exit", main, ui.Back, ui.OnClick);
        // These buttons only play the click sound; UIManager keeps their objects.
        ui.AllLevelUnlock = Make.Button("UnlockAllLevels", main, ui.OnClick);
        ui.AllWeaponUnlock = Make.Button("UnlockAllWeapons", main, ui.OnClick);
        Make.Obj("Analytics").AddComponent<AnalyticsManager>().Buttons = mainButtons;
        var sound = Make.Ui("SoundToggle", main).AddComponent<Sound>();
        // SoundOn and SoundOff are children of SoundToggle and call AudioController with true and
        // false.
        sound.SoundOn = Make.Button("SoundOn", sound.gameObject, () => sound.AudioController(true)).gameObject;
        sound.SoundOff = Make.Button("SoundOff", sound.gameObject, () => sound.AudioController(false)).gameObject;

        // Both mode buttons get identical listeners: SelectMode, textChange, Deeper(2) and
        // OnClick. No mode value is passed, so the buttons differ only in their object names.
        foreach (var mode in new[] { "Mission", "Survival" })
            Make.Button(mode, panels[1], menu.SelectMode, ui.textChange, Deeper(2), ui.OnClick);

        // The level list: level 1 is always open; LevelsLock holds levels 2 to 5.
        var list = panels[2];
        list.AddComponent<LevelsMenu>();
        // Each lambda receives its own level as a parameter. (level - 1) % 3 + 1 maps levels 1 to
        // 5 onto build indices 1, 2, 3, 1, 2; for example, level 4 gives 3 % 3 + 1 = 1. Every one
        // of those indices builds GameplayScene.
        var levelButtons = Enumerable.Range(1, 5).Select(level =>
            Make.Button("Level" + level, list, () => menu.levels(level), () => menu.SetSceneLoad((level - 1) % 3 + 1), ui.OnClick)).ToArray();
        // Skip(1) drops Level1, so index 0 of LevelsLock is the Level2 button and index 3 is
        // Level5.
        ui.LevelsLock = levelButtons.Skip(1).Select(b => b.gameObject).ToArray();
        // Range(2, 4) yields 2 to 5, so these four labels match LevelsLock one to one, from "Level
        // 2" to "Level 5".
        ui.LevelsText = Enumerable.Range(2, 4).Select(level => Make.Label($"Level{level}Label", list, "Level " + level).gameObject).ToArray();
        ui.Grenade = Make.Label("GrenadeInfo", list);
        ui.Cash = Make.Label("CashInfo", list);
        // Both arrays have six entries for five levels, with index 0 equal to index 1. Entries 1
        // to 5 carry grenades 2, 3, 3, 4, 5, which match GameplayScene's Grenade array, and
        // rewards 100 to 500.
        ui.Grenadetext = new[] { "Grenades 2", "Grenades 2", "Grenades 3", "Grenades 3", "Grenades 4", "Grenades 5" };
        ui.Cashtext = new[] { "Reward 100", "Reward 100", "Reward 200", "Reward 300", "Reward 400", "Reward 500" };
        ui.levelIndex = 1;
        ui.scrolbar = Make.Ui("LevelsScroll", list).AddComponent<Scrollbar>();
        // This array is laid out like the text arrays: 0 at indices 0 and 1, then steps of 0.25 up
        // to 1 at index 5, so level 5 sits at the scrollbar's end.
        ui.levelsvalue = new[] { 0, 0, 0.25f, 0.5f, 0.75f, 1 };
        // The listeners run SceneLoad_, then open panel 3, the LoadingPanel, then play the click.
        Make.Button("Start", list, menu.SceneLoad_, () => ui.EnablePanels(3), ui.OnClick);
        // Only ShopMenu receives this holder. WeaponSelection gets null below, so the level gun
        // images exist once.
        var levelGuns = Make.Ui("LevelGuns", list);
        Make.Label("Loading", panels[3], "Loading...");

        Shop(panels[4].AddComponent<ShopMenu>(), levelGuns);
        var selection = panels[5].AddComponent<WeaponSelection>();
        Shop(selection, null);
        // Equip makes the same ui.Back call as the Back buttons.
        selection.Equip = Make.Button("Equip", panels[5], ui.Back, ui.OnClick);

        Transitions(panels[6], ui);
        Make.Button("Yes", panels[7], menu.OnClickAction);
        // No makes no OnClick call, so it opens the main panel without the click sound.
        Make.Button("No", panels[7], () => ui.EnablePanels(0));

        // The promo panel, its close button and the player select screen.
        var ads = Make.Obj("Ads").AddComponent<Ads>();
        ads.Ads_Panel = Make.Ui("AdsPanel", ads.gameObject, false);
        // Select's index names the buttons Promo1 to Promo3, each wired to one of the three Ads
        // methods.
        ads.Obj = new UnityAction[] { ads.ArmyFPSGame, ads.FootballGame, ads.DriftingGame }
            .Select((link, i) => Make.Button("Promo" + (i + 1), ads.Ads_Panel, link).gameObject).ToArray();
        // Make.Button always makes active objects, so the promos are turned off after they are
        // built.
        foreach (var promo in ads.Obj) promo.SetActive(false);
        // CloseButton's Ref is the AdsClose button, whose click hides the whole panel.
        ads.Ads_Panel.AddComponent<CloseButton>().Ref = Make.Button("AdsClose", ads.Ads_Panel, () => ads.Ads_Panel.SetActive(false)).gameObject;
        var select = Make.Ui("PlayerSelect").AddComponent<PlayerSelect>();
        var screen = Make.Ui("SelectScreen", select.gameObject);
        Make.Button("SelectPlayer", screen, select.SelectPlayer);
        // Index 0 is the screen holding the SelectPlayer button, 1 is PlayerModel and 2 is
        // PlayerStats.
        select.Refernce = new[] { screen, Make.Ui("PlayerModel", select.gameObject), Make.Ui("PlayerStats", select.gameObject) };

        // The menu is passed in so that StartMission can call its SelectMode.
        MissionMenu(menu);
    }

    /// <summary>
    /// The order sets each gun's index for every array in Shop, and these strings must also be
    /// field names on both shop classes. MP5 at 0 is the only gun without a lock.
    /// </summary>
    static readonly string[] guns = { "MP5", "AK47", "ShotGun", "M4", "ScarL", "RailGun", "BeamGun", "FlamGun" };

    /// <summary>
    /// A weapon shop. ShopMenu and WeaponSelection hold the same fields and methods, so both are
    /// filled by field name, as the editor's serializer does.
    /// </summary>
    static void Shop(MonoBehaviour shop, GameObject levelGuns)
    {
        var panel = shop.gameObject;
        // Type.GetField(string) finds only public fields. A misspelt or non-public name returns
        // null and the SetValue call throws NullReferenceException, and a value of the wrong type
        // throws ArgumentException.
        void Set(string field, object value) => shop.GetType().GetField(field).SetValue(shop, value);
        // CreateDelegate binds the named instance method that takes one int and returns void, and
        // throws ArgumentException if there is no such method.
        Action<int> Method(string name) => (Action<int>)Delegate.CreateDelegate(typeof(Action<int>), shop, name);
        var showGun = Method("EnableGunsImage");
        var select = Method("_WeaponSelection");
        var price = Method("GunsPrice");
        // locked holds AK47 to FlamGun, so locked[i] is gun i + 1.
        var locked = guns.Skip(1).ToArray();
        for (int i = 0; i < guns.Length; i++)
        {
            // The copy gives each lambda its own value. Capturing i directly would share the loop
            // variable, and every button would see 8.
            int gun = i;
            // A gun button shows image gun and then selects gun + 1; for example, AK47 shows image
            // 1 and calls _WeaponSelection(2).
            Set(guns[i], Make.Button(guns[i], panel, () => showGun(gun), () => select(gun + 1)));
        }
        // Select's index is a fresh parameter for each element. AK47Lock shows image 1 and calls
        // GunsPrice(0), whose price below is 500.
        Set("WeaponLock", locked.Select((name, i) => Make.Button(name + "Lock", panel, () => showGun(i + 1), () => price(i))).ToArray());
        // Each Buy button binds to a method named Lock plus the gun's name, except that FlamGun
        // becomes FlameGun. BuyAK47 calls LockAK47, and BuyFlamGun calls LockFlameGun.
        Set("Purchase", locked.Select(name => Make.Button("Buy" + name, panel,
            (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), shop, "Lock" + name.Replace("FlamGun", "FlameGun")))).ToArray());
        // There are seven prices, one per entry of locked, from AK47 at 500 to FlamGun at 3000.
        Set("WeaponPrice", new[] { 500, 800, 1200, 1500, 2000, 2500, 3000 });
        Set("GunsImage", guns.Select(name => Make.Ui(name + "Image", panel, false)).ToArray());
        Set("WeaponPriceText", Make.Label("PriceText", panel));
        // Each pair gives a bar's name and its maxValue, in the same order as the five stat arrays
        // set below.
        var ranges = new[] { ("Damage", 100f), ("FireRate", 20f), ("ReloadTime", 5f), ("BuletSpread", 10f), ("Accuracy", 100f) };
        Set("PropertiesBar", ranges.Select(r =>
        {
            var bar = Make.Ui(r.Item1 + "Bar", panel).AddComponent<Slider>();
            bar.maxValue = r.Item2;
            return bar;
        }).ToArray());
        // The first float makes each array a float[]. Each array has eight entries by gun index;
        // for example, RailGun at 5 has damage 85, fire rate 1 of 20, reload 4, spread 1 and
        // accuracy 95.
        Set("Damage", new[] { 30f, 45, 70, 50, 55, 85, 90, 75 });
        Set("FireRate", new[] { 15f, 10, 2, 12, 11, 1, 8, 18 });
        Set("ReloadTime", new[] { 1.5f, 2, 3.5f, 2.2f, 2.5f, 4, 3, 4.5f });
        Set("BuletSpread", new[] { 4f, 5, 9, 3, 3, 1, 2, 7 });
        Set("Accuracy", new[] { 60f, 65, 40, 80, 85, 95, 90, 50 });
        var notEnough = Make.Ui("NotEnoughCash", panel, false);
        Make.Button("CloseNotEnough", notEnough, () => notEnough.SetActive(false));
        Set("NotEnoughCash", notEnough);
        // The null that WeaponSelection receives converts to false, so only ShopMenu gets
        // LevelsGuns.
        if (levelGuns) Set("LevelsGuns", guns.Select(name => Make.Ui(name + "Level", levelGuns, false)).ToArray());
    }

    /// <summary>One of each UI transition, with buttons that play them and end events that show a panel or play a sound.</summary>
    static void Transitions(GameObject panel, UIManager ui)
    {
        var slide = Make.Ui("SlideMenu", panel).AddComponent<UI_Transition_Motion>();
        // The slide starts at (-400, 0, 0). Enabling the panel moves it to its end, and disabling
        // it resets it.
        slide.StartPosition = Make.At(-400, 0);
        slide.Duration = 0.5f;
        slide.Clips = new[] { Make.Clip("whoosh") };
        slide.PerformOnEnable = slide.PerformOnDisable = true;
        slide.EnableAction = Make.Event(slide.MoveToEnd);
        slide.DisableAction = Make.Event(slide.InitState);
        slide.ReachEndAction = Make.Event(() => slide.PlaySound(0));
        // On returning to its start, the slide opens the main panel and calls
        // SetManualpanelActive(0).
        slide.ReachStartAction = Make.Event(() => ui.EnablePanels(0), () => ui.SetManualpanelActive(0));
        Make.Button("SlideIn", panel, slide.MoveToEnd);
        Make.Button("SlideOut", panel, slide.MoveToStart);

        var card = Make.Ui("Card", panel).AddComponent<UI_Transition_MotionTransform>();
        // Start and end are separate objects' transforms. Only the start is moved, to (0, -300,
        // 0), and the end stays where Make.Ui left it.
        card.StartPosition = Make.Ui("CardStart", panel).transform;
        card.StartPosition.position = Make.At(0, -300);
        card.EndPosition = Make.Ui("CardEnd", panel).transform;
        card.Duration = 0.3f;
        // The tip starts hidden, is shown when the card reaches its end and is hidden again when
        // it returns to its start.
        var info = Make.Label("CardInfo", panel, "Tip: grenades clear a crowd", false).gameObject;
        card.ReachEndAction = Make.Event(() => info.SetActive(true));
        card.ReachStartAction = Make.Event(() => info.SetActive(false));
        Make.Button("CardIn", panel, card.MoveToEnd);
        Make.Button("CardOut", panel, card.MoveToStart);

        var pop = Make.Ui("PopUp", panel).AddComponent<UI_Transition_Scale>();
        pop.EndPosition = Make.At(1, 1, 1);
        pop.Duration = 0.3f;
        // Clip 0, pop, plays at the end, and clip 1, close, plays back at the start.
        pop.Clips = new[] { Make.Clip("pop"), Make.Clip("close") };
        pop.ReachEndAction = Make.Event(() => pop.PlaySound(0));
        pop.ReachStartAction = Make.Event(() => pop.PlaySound(1));
        Make.Button("PopIn", panel, pop.MoveToEnd);
        Make.Button("PopOut", panel, pop.MoveToStart);
    }

    static readonly string[] carouselGuns = { "Revolver", "SMG", "Carbine", "LMG", "M4A1", "Sniper", "Minigun" };

    /// <summary>The mission menu: MenuManager's own panels, the gun carousel and the training steps.</summary>
    static void MissionMenu(MainMenu menu)
    {
        var manager = Make.Ui("MissionMenu").AddComponent<MenuManager>();
        // The order fixes each panel's index from MissionHome at 0 to WeaponsPanel at 7, and the
        // buttons below depend on these numbers.
        var panels = new[] { "MissionHome", "ChallengePanel", "MissionLevels", "LevelInfo", "ObjectivesPanel", "MissionLoading", "RewardsPanel", "WeaponsPanel" }
            .Select(name => Make.Ui(name, manager.gameObject)).ToArray();
        manager.Refrences = panels;
        // MissionBack goes on the challenge, levels, level info and weapons panels.
        foreach (int i in new[] { 1, 2, 3, 7 }) Make.Button("MissionBack", panels[i], manager.Back);
        Make.Button("Missions", panels[0], manager.PanelIncrement, () => manager.EnablePanel(1));
        // manager.Weapons is only assigned further down, but the lambda reads it at click time, so
        // it reaches the WeaponModels object.
        Make.Button("Guns", panels[0], () => manager.SetManualActivePanel(1), () => manager.EnablePanel(7), () => manager.Weapons.SetActive(true));
        Make.Button("Generic", panels[1], manager.PanelIncrement, () => manager.EnablePanel(2));
        // The buttons are named "1" to "5", and all of them call SetLevelInfo with no argument.
        manager.Levels = Enumerable.Range(1, 5).Select(level => Make.Button(level.ToString(), panels[2], manager.SetLevelInfo).gameObject).ToArray();
        // The kill targets match GameplayScene's ZombieInLevels entry for entry.
        manager.Objectives = new[] { "Kill 3", "Kill 4", "Kill 5", "Kill 6", "Kill 6" };
        manager.ObjectiveTarget = Make.Label("ObjectiveText", panels[3]);
        manager.CurrentGunImg = Make.Ui("CurrentGun", panels[3]).AddComponent<Image>();
        Make.Button("StartMission", panels[3], menu.SelectMode, manager.SelectLevel);
        Make.Label("Loading", panels[5], "Loading...");

        // The gun carousel on the weapons panel.
        var weapons = panels[7];
        var carousel = Make.Ui("Carousel", weapons).AddComponent<WeaponBehaviours>();
        carousel.gameObject.AddComponent<AudioSource>();
        carousel.Solid = Make.Clip("solid");
        carousel.ThatsBeauty = Make.Clip("thats-a-beauty");
        // The chained assignment makes carousel.WeaponParent and manager.Weapons the same object.
        carousel.WeaponParent = manager.Weapons = Make.Ui("WeaponModels", weapons);
        carousel.WeaponArray = carouselGuns.Select(name => Make.Ui(name + "Model", carousel.WeaponParent, false)).ToArray();
        carousel.Prices = new[] { 0, 200, 300, 400, 500, 1000, 1500 };
        // The values grow with Select's index i. Sniper at i = 5 gets Fill 0.8, Power 80, Range
        // 80, Magazine 40 and Reload 45, and Minigun at i = 6 gets 0.9, 90, 88, 30 and 40.
        carousel.Specs = carouselGuns.Select((name, i) => new Spec
            { Name = name, Fill = 0.3f + 0.1f * i, Power = 30 + 10 * i, Range = 40 + 8 * i, Magazine = 90 - 10 * i, Reload = 70 - 5 * i }).ToArray();
        Make.Button("NextGun", weapons, carousel.Next);
        Make.Button("PreviousGun", weapons, carousel.Previous);
        carousel.SelectButton = Make.Button("SelectButton", weapons, carousel.SaveGun).gameObject;
        carousel.BuyButton = Make.Button("BuyButton", weapons, carousel.BuyPopUp).gameObject;
        carousel.BuyNotAvailableYet = Make.Label("BuyNotAvailableYet", weapons, "Finish training to buy").gameObject;
        carousel.GunPrice = Make.Label("GunPrice", weapons);
        carousel.GunPrice2 = Make.Label("GunPrice2", weapons);
        carousel.PopUp = Make.Ui("BuyPopUp", weapons, false);
        carousel.BuyPopUpPriceText = Make.Label("BuyPopUpText", carousel.PopUp);
        Make.Button("BuyYes", carousel.PopUp, carousel.BuyGun);
        // BuyNo hides the popup and reactivates the model parent.
        Make.Button("BuyNo", carousel.PopUp, () => carousel.PopUp.SetActive(false), () => carousel.WeaponParent.SetActive(true));
        carousel.NotEnough = Make.Ui("NotEnough", weapons, false);
        Make.Button("NotEnoughOk", carousel.NotEnough, () => carousel.NotEnough.SetActive(false));
        carousel.Coin_Texts = new[] { Make.Label("CoinsText", weapons) };
        // This button opens panel 2 before calling SetManualActivePanel(2), the reverse of the
        // Guns button's order. The trainer holds it too.
        var mission = Make.Button("MissionButton", weapons, () => manager.EnablePanel(2), () => manager.SetManualActivePanel(2));
        carousel.Mission = mission;
        carousel.Power = Make.Ui("PowerBar", weapons).AddComponent<Image>();
        carousel._Power = Make.Label("PowerText", weapons);
        carousel._Range = Make.Label("RangeText", weapons);
        carousel._Magazine = Make.Label("MagazineText", weapons);
        carousel._Reload = Make.Label("ReloadText", weapons);
        var images = Make.Ui("GunImages", weapons).AddComponent<WeaponBehaviour>();
        images.WeaponImage = carouselGuns.Select(name => Make.Ui(name + "Image", images.gameObject, false)).ToArray();

        // The training steps. Guns[3] is the sniper (gun 5) and Guns[6] the M4A1 (gun 4), the two
        // guns whose purchase finishes a step.
        var trainer = Make.Obj("Trainer").AddComponent<TrainerMainMenu>();
        // Each group is a one-element array holding a label's object under the trainer.
        GameObject[] Group(string name, string text) => new[] { Make.Label(name, trainer.gameObject, text).gameObject };
        trainer.ObjectsToEnable_01 = Group("Hint1", "Tap Missions to play");
        trainer.ObjectsToEnable_02 = Group("Hint2", "Buy the M4A1");
        trainer.ObjectsToEnable_03 = Group("ChallengeHint", "Play the challenge");
        trainer.ObjectsToEnable_04 = Group("SniperHint", "Buy the sniper");
        trainer.Generic_Missions_05 = Group("GenericMissions", "New missions");
        trainer.MissionButton = mission;
        trainer.BgImage = Make.Ui("MissionButtonBg", mission.gameObject).AddComponent<Image>();
        trainer.DisbaleColor = new Color(0.5f, 0.5f, 0.5f, 1);
        // The array follows the trainer's order, not the carousel's. Each button takes its name
        // from the carousel index and passes that index, so the sniper button calls
        // CustomGunSelect(5).
        trainer.Guns = new[] { 0, 1, 2, 5, 3, 6, 4 }
            .Select(gun => Make.Button(carouselGuns[gun] + "Button", weapons, () => carousel.CustomGunSelect(gun))).ToArray();
        trainer.WeaponModels = carousel.WeaponParent;
        // The chained assignment sets both flags true.
        trainer.Show_01 = trainer.Show_02 = true;
    }
}
