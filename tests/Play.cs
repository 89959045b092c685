using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a first install: nothing saved yet.</summary>
public abstract class PlayTest
{
    protected PlayTest() => PlayerPrefs.DeleteAll();
}

/// <summary>Drives the scenes the start builds, with the start's own commands.</summary>
static class Play
{
    public static string Do(params string[] commands) => string.Concat(commands.Select(Game.Do));

    /// <summary>From the menu: the mode, the level and Play, until the level has loaded.</summary>
    public static string Level(string mode, int level)
    {
        if (PlayerPrefs.GetInt("UnlockLevels") < level - 1) PlayerPrefs.SetInt("UnlockLevels", level - 1);
        Game.Boot();
        return Do("click Play", "click " + mode, "click Level" + level, "click Start", "wait 1.1");
    }

    public static string Kills(int count) => Do(Enumerable.Repeat("call GameManager CheckZombie", count).ToArray());

    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static bool Interactable(string name) => GameObject.Find(name).GetComponent<Button>().interactable;
}
