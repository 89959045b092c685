// The gameplay scene, registered at build indices 1 to 3 and built in code. What the kits'
// zombies, weapons and player would call comes in with the start's `call` command.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameplayScene
{
    public static void Build()
    {
        // The ambience clip goes on the AudioSource of GameManager's own object, while the other
        // clips are only held in arrays.
        var gm = Make.Obj("GameManager").AddComponent<GameManager>();
        gm.gameObject.AddComponent<AudioSource>().clip = Make.Clip("ambience");
        // The array order decides the index of each clip: 0 is wave-alert and 3 is
        // mission-complete.
        gm.audioClip = new[] { "wave-alert", "unstoppable", "pickup", "mission-complete" }.Select(Make.Clip).ToArray();
        gm.RandomClip = new[] { "zombie-death-1", "zombie-death-2" }.Select(Make.Clip).ToArray();
        var levels = Make.Obj("Levels");
        // Enumerable.Range(1, 5) yields 1 to 5, so index 0 holds Level1 and index 4 holds Level5.
        // All five are made inactive under Levels.
        gm.levels = Enumerable.Range(1, 5).Select(level => Make.Obj("Level" + level, levels, false)).ToArray();
        // ZombieInLevels and Grenade hold one entry per level object, with index i belonging to
        // Level(i+1); for example, Level3 gets 5 zombies and 3 grenades.
        gm.ZombieInLevels = new[] { 3, 4, 5, 6, 6 };
        gm.Grenade = new[] { 2, 3, 3, 4, 5 };
        gm.Level = Make.Obj("SurvivalArea", null, false);

        var hud = Make.Ui("HUD");
        // The button's name is also the string passed to gm.buttons. Press("Restart", result)
        // makes a button named Restart that calls gm.buttons("Restart"), so buttons sharing a name
        // on different panels send the same command.
        Button Press(string name, GameObject parent) => Make.Button(name, parent, () => gm.buttons(name));
        Press("pause", hud);
        gm.TotalZombie = Make.Label("Zombies", hud);
        gm.TotalKill = Make.Label("Kills", hud, "", false);
        gm._Grenade = Make.Label("Grenades", hud);
        gm.TotalGrenade = Make.Label("TotalGrenades", hud);
        // WaveCounter is a child of this inactive banner, so it stays hidden until the banner is
        // shown.
        gm.WaveImg = Make.Ui("WaveBanner", hud, false);
        gm._WaveCounter = Make.Label("WaveCounter", gm.WaveImg);
        gm._AlertSign = Make.Ui("AlertSign", hud, false).AddComponent<Image>();
        gm.FadeImg = Make.Ui("FadeImg", hud).AddComponent<Image>();
        gm.HealthPlus = Make.Ui("HealthPlus", hud, false);
        // No field keeps this label; only the ScoreScript on its object reaches it.
        Make.Label("CoinCounter", hud).gameObject.AddComponent<ScoreScript>();

        // The panels, by the indices GameManager gives them.
        var panels = Make.Ui("Panels");
        // The index order is fixed from DarkBackdrop at 0 to ReviveOffer at 6. The result, fail
        // and pause lookups, the Yes button and the hint below all pick panels by these positions.
        gm.Refrences = new[] { "DarkBackdrop", "ResultPanel", "FailPanel", "PausePanel", "MissionComplete", "HintPanel", "ReviveOffer" }
            .Select(name => Make.Ui(name, panels)).ToArray();
        var (result, fail, pause) = (gm.Refrences[1], gm.Refrences[2], gm.Refrences[3]);
        // Index 0 is the result panel's label and index 1 the fail panel's; both objects are named
        // Reward.
        gm.RewardText = new[] { Make.Label("Reward", result), Make.Label("Reward", fail) };
        Press("Next", result);
        Press("Restart", result);
        // The SkipLevel button's object is kept so it can become the first entry of gm.SkipLevel
        // further down.
        var skip = Press("SkipLevel", fail).gameObject;
        Press("Main", fail);
        Press("Resume", pause);
        Press("Main", pause);
        Press("Restart", pause);
        Press("Yes", gm.Refrences[6]);
        Make.Label("Hint", gm.Refrences[5], "Shoot the zombies before they reach you");

        // The player of the FPS kit, and the two control rigs.
        var player = Make.Obj("Player");
        gm.Playerobject = player;
        gm.FpsPlayer = player.AddComponent<FPSPlayer>();
        gm.FpsPlayer.crosshairUiObj = Make.Ui("Crosshair", hud);
        gm.FpsPlayer.painFadeObj = Make.Ui("PainFade", hud);
        gm.cameraContol = player.AddComponent<CameraControl>();
        gm.GrenadeBehaviour = Make.Obj("Grenade", player).AddComponent<WeaponBehavior>();
        var control = Make.Obj("PlayerControl").AddComponent<PlayerControl>();
        // Both rigs are children of the player. The camera rig and its UI start active, while the
        // weapons rig and its UI start inactive.
        control.RFPSControl = Make.Obj("CameraRig", player).AddComponent<Camera>();
        control.EasyWeaponControl = Make.Obj("WeaponsRig", player, false);
        control.EasyWeaponControl.AddComponent<Weapon>();
        var weapons = control.EasyWeaponControl.AddComponent<WeaponSystem>();
        // The order gives Pistol 0, Rifle 1 and FlameThrower 2; the next line reaches the flame
        // thrower as index 2.
        weapons.weapons = new[] { "Pistol", "Rifle", "FlameThrower" }.Select(name => Make.Obj(name, control.EasyWeaponControl)).ToArray();
        weapons.weapons[2].AddComponent<FlamThrower>().FlamParticle = Make.Obj("Flame", weapons.weapons[2], false);
        control.RFPSControlUI = Make.Ui("CameraRigUI", hud);
        control.EasyWeaponControlUI = Make.Ui("WeaponsRigUI", hud, false);
        control.Control1 = Make.Button("Controller1", hud, control.Controller1);
        control.Control2 = Make.Button("Controller2", hud, control.Controller2);

        var waves = Make.Obj("LevelsManager").AddComponent<LevelsManager>();
        // Wave1 to Wave3 start inactive under the LevelsManager's own object.
        waves.EnemyWaves = Enumerable.Range(1, 3).Select(wave => Make.Obj("Wave" + wave, waves.gameObject, false)).ToArray();
        waves.ZombieInWave = 2;
        waves.ZombieWavesPlus = 2;
        waves._TotalZombie = 6;

        var tutorial = Make.Ui("Tutorial").AddComponent<GamePlayTutorial>();
        tutorial.BlackPanels = Enumerable.Range(1, 4).Select(i => Make.Ui("BlackPanel" + i, tutorial.gameObject)).ToArray();
        tutorial.Arrows = Enumerable.Range(1, 4).Select(i => Make.Ui("Arrow" + i, tutorial.gameObject)).ToArray();
        Make.Button("next1", tutorial.gameObject, () => tutorial.CheckButton("next1"));
        Make.Button("next2", tutorial.gameObject, () => tutorial.CheckButton("next2"));
        // Index 0 is the fail panel's button. Indices 1 and 2 are the tutorial's skip buttons,
        // which call gm.buttons("SkipLevel") just as that button does.
        gm.SkipLevel = new[] { skip, Make.Button("TutorialSkip1", tutorial.gameObject, () => gm.buttons("SkipLevel")).gameObject,
            Make.Button("TutorialSkip2", tutorial.gameObject, () => gm.buttons("SkipLevel")).gameObject };

        Make.Obj("HeadShot").AddComponent<HeadShot>().headshot = Make.Ui("HeadShotPanel", hud, false);
        var indicator = Make.Obj("DamageIndicator").AddComponent<IndicatorDamage>();
        // The cast holds because Make.Ui creates the object with a RectTransform, which then
        // serves as its transform; an object from Make.Obj would fail the cast.
        indicator.indicator = (RectTransform)Make.Ui("IndicatorArrow", hud, false).transform;
        indicator.player = player.transform;
        Make.Obj("Enemy").transform.position = Make.At(0, 0, -5);

        var zombie = Make.Obj("Zombie");
        zombie.transform.position = Make.At(3, 0, 8);
        zombie.AddComponent<SkinnedMeshRenderer>();
        var dissolve = zombie.AddComponent<DissolveMaterial>();
        // The chained assignment gives minDissolve 100 first and then gives maxDissolve the same
        // value.
        dissolve.maxDissolve = dissolve.minDissolve = 100;
        zombie.AddComponent<Random_movement>();
    }
}
