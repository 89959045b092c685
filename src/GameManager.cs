/*
 * Runs one gameplay scene in Mission or Survival mode, chosen by whether the "Mode" preference
 * contains either word. Start enables the level object and sets the zombie and grenade counters.
 * Each kill reported through CheckZombie updates the UI and then either checks the level target
 * or, in Survival, heals every 15 kills. Wins and losses start coroutines that show result panels
 * from Refrences and freeze time, while buttons() handles pause, resume, restart, skipping and
 * ad-based revive by name. Coins are written to the "TotalCash" preference through totalCash,
 * which the pause, restart and menu paths call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameManager : MonoBehaviour
{
    public static GameManager GlobalRefrence;

    [Header("***LevelsMode***")]
    [Space(5)]
    [Header("---Levels---")]
    [Space(5)]
    public GameObject[] levels;
    /// <summary>
    /// Target kills per level, indexed by level number minus one.
    /// </summary>
    public int[] ZombieInLevels;
    /// <summary>
    /// 1-based level read from the "level" preference; every array indexed by it subtracts one.
    /// </summary>
    private int currentlevel;

    [Space(3)]
    [Header("CurrentActiveLevel")]
    public int LevelNumber;

    [Space(3)]
    [Header("---Player---")]
    [Space(3)]
    public FPSPlayer FpsPlayer;
    public GameObject Playerobject;
    public CameraControl cameraContol;

    [Space(3)]
    [Header("---Panels---")]
    public GameObject[] Refrences;
    public Image _AlertSign;
    public Image FadeImg;

    [Header("***ZombieBehaviour***")]
    [Space(3)]
    public int Zombie;
    public Text TotalZombie;
    public Text TotalKill;

    [Space(3)]
    [Header("***Grenade***")]
    [Space(3)]
    public WeaponBehavior GrenadeBehaviour;
    public int[] Grenade;
    public Text _Grenade;
    public Text TotalGrenade;

    [HideInInspector]
    public int x;

    [Space(6)]
    public GameObject WaveImg;
    public Text _WaveCounter;
    public Image image;

    [Space(3)]
    [Header("***Reward***")]
    [Space(3)]
    public Text[] RewardText;
    public Text TotalCoins;

    [Header("***SurvivalMode***")]
    [Space(3)]
    public GameObject Level;

    [Space(3)]
    public GameObject HealthPlus;

    AudioSource audio;
    public AudioClip[] RandomClip;
    public AudioClip[] audioClip;
    public GameObject[] SkipLevel;
    /// <summary>
    /// Set true once a level is won; Awake clears it, since a static keeps its value across scene
    /// loads.
    /// </summary>
    public static bool isLevel;
    // The coins of this level already added to "TotalCash"; ScoreScript clears it with the coins.
    public static int coinsAdded;
    /// <summary>
    /// Survival kills in total, never reset within the scene.
    /// </summary>
    int currentZombie;
    /// <summary>
    /// Counts kills so a death sound plays on every second one.
    /// </summary>
    int SoundCounter;
    int grenade;

    /// <summary>
    /// Returns the cached GlobalRefrence, searching the scene for a GameManager only while it is
    /// null.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            if (GlobalRefrence == null)
            { GlobalRefrence = FindObjectOfType<GameManager>(); }
            return GlobalRefrence;
        }
    }

    void Awake()
    {
        isLevel = false;
        // Every panel starts hidden; the pause and result flows turn individual ones on.
        foreach (var item in Refrences)
        {
            item.SetActive(false);
        }
        FadeImg.gameObject.SetActive(false);
        audio = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Time.timeScale survives scene loads, and the pause and result screens leave it at 0, so
        // it is reset here.
        Time.timeScale = 1;
        Invoke("UnstopableSound", 2f);
        if (PlayerPrefs.GetString("Mode").Contains("Mission"))
        {
            currentlevel = PlayerPrefs.GetInt("level");
            // With "level" 3, only levels[2] is enabled and ZombieInLevels[2] sets the target.
            for (int i = 0; i < levels.Length; i++)
            {
                if (currentlevel == i + 1)
                {
                    levels[i].SetActive(true);
                }
            }
            TotalZombie.text = ZombieInLevels[currentlevel - 1].ToString();
            _GrenadeBehaviour();
        }
        else if (PlayerPrefs.GetString("Mode").Contains("Survival"))
        {
            Level.SetActive(true);
            TotalZombie.text = x.ToString();
            _GrenadeBehaviour();
        }
        totalCash();
    }

    /// <summary>
    /// Dispatches UI actions by exact name, so at most one branch runs, and an unknown name does
    /// nothing.
    /// </summary>
    public void buttons(string name)
    {
        if (name == "Next")
        {
            PlayerPrefs.SetString("LevelSelection", "Shown");
            // LoadScene takes effect after the current frame, so the coin and time-scale updates
            // below still run.
            SceneManager.LoadScene(0);
            totalCash();
            Time.timeScale = 1;
        }
        if (name == "Resume")
        {
            Time.timeScale = 1;
            // Index 3 is the pause panel; index 0 is enabled alongside every overlay (1, 2 and 3).
            Refrences[3].SetActive(false);
            Refrences[0].SetActive(false);
            FpsPlayer.crosshairUiObj.SetActive(true);
            // With the "Exective" weapon, the Weapon crosshair flag is switched as well, matching
            // the UI crosshair.
            if (PlayerPrefs.GetString("Weapons") == "Exective")
            {
                Weapon.instance.showCrosshair = true;
            }
        }
        if (name == "Main")
        {
            SceneManager.LoadScene(0);
            totalCash();
            Time.timeScale = 1;
        }
        if (name == "pause")
        {
            Refrences[3].SetActive(true);
            Refrences[0].SetActive(true);
            FpsPlayer.crosshairUiObj.SetActive(false);

            if (PlayerPrefs.GetString("Weapons") == "Exective")
            {
                Weapon.instance.showCrosshair = false;
            }
            // Freezing time stops scaled-time coroutines and Invokes until Resume sets it back to
            // 1.
            Time.timeScale = 0;
            // The pause panel shows the stored coins, and totalCash banks the coins earned so far.
            RewardedCash();
            totalCash();
        }
        if (name == "Restart")
        {
            Time.timeScale = 1;
            totalCash();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        if (name == "SkipLevel")
        {

            // Offline, or with no video ready, nothing changes. Otherwise the ad plays, and the
            // level counts as passed for unlocking unless a "LevelUnlock" key exists.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (AdsController.Instance.IsUnityRewardedVideoReady())
                {
                    AdsController.Instance.ShowUnityRewardedvideo();
                    if (PlayerPrefs.HasKey("LevelUnlock"))
                    {

                    }
                    else
                    {
                        SetPlayerPrefForLevel();
                    }
                    PlayerPrefs.SetString("LevelSelection", "Shown");
                    SceneManager.LoadScene(0);
                    Time.timeScale = 1;
                }
            }
            else
            {
                Debug.Log("InternetNotReachability * SkipLevel* ");
            }
        }
        // Revive: after a rewarded video, every panel closes, the player is healed through
        // HealthIncrease and time resumes; otherwise fail panel 2 stays up with index 0.
        if (name == "Yes")
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (AdsController.Instance.IsUnityRewardedVideoReady())
                {
                    AdsController.Instance.ShowUnityRewardedvideo();
                    foreach (var item in Refrences)
                    {
                        item.SetActive(false);
                    }
                    FadeImg.gameObject.SetActive(false);
                    FpsPlayer.HealthIncrease();
                    audio.Play();
                    Time.timeScale = 1;
                }
                else
                {
                    Refrences[2].SetActive(true);
                    Refrences[0].SetActive(true);
                }
            }
            else
            {
                Debug.Log("InternetNotReachability * Yes* ");
                Refrences[2].SetActive(true);
                Refrences[0].SetActive(true);
            }
        }
    }

    public void CheckZombie()
    {
        // x and currentZombie rise together, but only x is reset, by SurvivalMode.
        x++;
        currentZombie++;
        if (PlayerPrefs.GetString("Mode").Contains("Mission"))
        {
            LevelsManager.instance.WaveCounter();
            // Remaining equals the target minus kills, never below 0. For example, a target of 20
            // after 5 kills shows 15.
            TotalZombie.text = Mathf.Max(ZombieInLevels[currentlevel - 1] - x, 0).ToString();
            TotalKill.text = x.ToString();
            TotalKill.gameObject.SetActive(true);
            LevelComplete();
        }
        else if (PlayerPrefs.GetString("Mode").Contains("Survival"))
        {
            TotalZombie.text = currentZombie.ToString();
            TotalKill.text = currentZombie.ToString();
            TotalKill.gameObject.SetActive(true);
            SurvivalMode();
        }
        // Kill 1 raises the counter to 1, and kill 2 plays a sound and resets it, so sounds fall
        // on every even kill.
        SoundCounter++;
        if (SoundCounter == 2)
        {
            SoundCounter = 0;
            DeathSound();
        }
    }

    public void LevelComplete()
    {
        // Only the kill that reaches the target wins; later kills, as during the result delay,
        // start no second result.
        if (x == ZombieInLevels[currentlevel - 1])
        {
            levelSuccess();
        }
    }

    /// <summary>
    /// Raises "UnlockLevels" by one only when the current level is beyond it: with 3 stored,
    /// winning level 4 stores 4, while replaying level 2 leaves 3. The analytics event receives the
    /// value read before the update.
    /// </summary>
    public void SetPlayerPrefForLevel()
    {
        int unLockLevel = PlayerPrefs.GetInt("UnlockLevels");
        if (currentlevel > unLockLevel)
        {
            PlayerPrefs.SetInt("UnlockLevels", unLockLevel + 1);
        }

        AnalyticsEvent.LevelComplete("Level Complete", unLockLevel);
    }

    public void levelSuccess()
    {
        // The unlock is saved at once, before the result delay in MissionCompleted.
        SetPlayerPrefForLevel();
        ShowAchivements();
        StartCoroutine(MissionCompleted());
        RewardedCash();
        isLevel = true;
        WaveImg.SetActive(false);
        _AlertSign.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the fail screen. Online, the skip button is enabled only in Mission, while Survival
    /// plays a video instead; offline, it is disabled.
    /// </summary>
    public void levelfail()
    {
        StartCoroutine(MissionFailed());
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (PlayerPrefs.GetString("Mode").Contains("Survival"))
            {
                SkipLevel[0].GetComponent<Button>().interactable = false;
                AdsController.Instance.UnityVideo();
            }
            else if (PlayerPrefs.GetString("Mode").Contains("Mission"))
            {
                SkipLevel[0].GetComponent<Button>().interactable = true;
            }
            Debug.Log("InternetAvailable");
            AnalyticsEvent.LevelFail("Level Fail", 0);
        }
        else
        {
            SkipLevel[0].GetComponent<Button>().interactable = false;
            Debug.Log("InternetNotAvailable");
        }

        FpsPlayer.painFadeObj.SetActive(false);
        RewardedCash();
    }

    /// <summary>
    /// Uses scaled waits, so it needs time running. Online, the result appears after 2 + 2.5 + 4 =
    /// 8.5 seconds, with the video at 4.5; offline, after 2 + 3.5 = 5.5. Time then freezes.
    /// </summary>
    IEnumerator MissionCompleted()
    {
        yield return new WaitForSeconds(2f);
        // Index 4 is shown during the delay, then replaced by result panel 1 together with index
        // 0.
        Refrences[4].SetActive(true);
        FpsPlayer.crosshairUiObj.gameObject.SetActive(false);
        audio.PlayOneShot(audioClip[3]);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            yield return new WaitForSeconds(2.5f);
            AdsController.Instance.UnityVideo();
            Debug.Log("2.5");
            yield return new WaitForSeconds(4);
            Debug.Log("4.0f");
        }
        else
        {
            yield return new WaitForSeconds(3.5f);
            Debug.Log("3.5f");
        }
        Refrences[4].SetActive(false);
        Refrences[1].SetActive(true);
        Refrences[0].SetActive(true);
        audio.Stop();
        Time.timeScale = 0;
    }

    /// <summary>
    /// Time is frozen first, so only realtime waits can finish: panel 5 hides and fail panel 2
    /// appears after 0.5 s, then index 6 after a further 0.6 s.
    /// </summary>
    IEnumerator MissionFailed()
    {
        audio.Stop();
        Time.timeScale = 0;
        FpsPlayer.crosshairUiObj.gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(0.5f);
        Refrences[5].SetActive(false);
        Refrences[2].SetActive(true);
        Refrences[0].SetActive(true);
        yield return new WaitForSecondsRealtime(0.6f);
        Refrences[6].SetActive(true);
    }

    /// <summary>
    /// Sets grenade ammo to the level's allowance, Grenade[currentlevel - 1], or to a fixed 10 in
    /// Survival, and shows it in both texts.
    /// </summary>
    public void _GrenadeBehaviour()
    {
        if (PlayerPrefs.GetString("Mode").Contains("Mission"))
        {
            GrenadeBehaviour.ammo = Grenade[currentlevel - 1];
            _Grenade.text = GrenadeBehaviour.ammo.ToString();
            TotalGrenade.text = GrenadeBehaviour.ammo.ToString();
        }
        else if (PlayerPrefs.GetString("Mode").Contains("Survival"))
        {
            GrenadeBehaviour.ammo = 10;
            _Grenade.text = GrenadeBehaviour.ammo.ToString();
            TotalGrenade.text = GrenadeBehaviour.ammo.ToString();
        }
    }

    /// <summary>
    /// Counts a used grenade and shows the remainder, clamped at 0: with an allowance of 5, two
    /// calls show 3, and a fifth or later call shows 0. It keeps its own count rather than reading
    /// ammo.
    /// </summary>
    public void _TotalGrenade()
    {
        grenade++;
        if (PlayerPrefs.GetString("Mode").Contains("Mission"))
        {
            if (grenade >= Grenade[currentlevel - 1])
            {
                _Grenade.text = 0.ToString();
            }
            else
                _Grenade.text = (Grenade[currentlevel - 1] - grenade).ToString();
        }

        else if (PlayerPrefs.GetString("Mode").Contains("Survival"))
        {
            if (grenade >= 10)
            {
                _Grenade.text = 0.ToString();
            }
            else
                _Grenade.text = (10 - grenade).ToString();
        }
    }

    /// <summary>
    /// Each reward text shows the "Coins" preference as stored, read fresh on every call.
    /// </summary>
    public void RewardedCash()
    {
        foreach (var item in RewardText)
        {
            item.text = PlayerPrefs.GetInt("Coins").ToString();
        }
    }

    public void totalCash()
    {
        // Adds only the coins gained since the previous call, so pausing or leaving again counts
        // no coin twice.
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + ScoreScript.coins - coinsAdded);
        coinsAdded = ScoreScript.coins;
    }

    /// <summary>
    /// Every 15th kill since the last heal resets x, plays clip 1, calls HealPlayer with 100 and
    /// flashes the health icon.
    /// </summary>
    public void SurvivalMode()
    {
        if (x == 15)
        {
            x = 0;
            audio.PlayOneShot(audioClip[1]);
            FpsPlayer.HealPlayer(100f, false);
            StartCoroutine(HealthAdd());
            Debug.Log("HealPlayer Health");
        }
    }

    /// <summary>
    /// Shows the icon for 4 seconds of scaled time, so pausing extends it.
    /// </summary>
    IEnumerator HealthAdd()
    {
        yield return new WaitForSeconds(0f);
        HealthPlus.SetActive(true);
        yield return new WaitForSeconds(4f);
        HealthPlus.SetActive(false);
    }

    public void DeathSound()
    {
        audio.PlayOneShot(RandomClip[Random.Range(0, RandomClip.Length)]);
    }

    public void WavesSound()
    {
        audio.PlayOneShot(audioClip[0]);
    }

    /// <summary>
    /// Invoked 2 seconds after Start; it shares clip 1 with the Survival heal.
    /// </summary>
    public void UnstopableSound()
    {
        audio.PlayOneShot(audioClip[1]);
    }

    /// <summary>
    /// Reports 100 percent progress only when the local user is authenticated; the result callback
    /// ignores the outcome.
    /// </summary>
    public void UnlockAchievement(string id)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(id, 100, success => { });
        }
    }

    /// <summary>
    /// Levels 4, 8, 12, 14, 16, 18, 20 and 25 each unlock one achievement; other levels report
    /// none.
    /// </summary>
    public void ShowAchivements()
    {
        if (currentlevel == 4)
        {
            UnlockAchievement("ACHIEVEMENT_DESTROYER_ID");
        }
        if (currentlevel == 8)
        {
            UnlockAchievement("ACHIEVEMENT_HOME_MUFFLER_ID");
        }
        if (currentlevel == 12)
        {
            UnlockAchievement("ACHIEVEMENT_MURDER_ID");
        }
        if (currentlevel == 14)
        {
            UnlockAchievement("ACHIEVEMENT_INSANITY_ID");
        }
        if (currentlevel == 16)
        {
            UnlockAchievement("ACHIEVEMENT_BLOODY_ID");
        }
        if (currentlevel == 18)
        {
            UnlockAchievement("ACHIEVEMENT_HUNTER_ID");
        }
        if (currentlevel == 20)
        {
            UnlockAchievement("ACHIEVEMENT_ASSASIN_ID");
        }
        if (currentlevel == 25)
        {
            UnlockAchievement("ACHIEVEMENT_FEARSOME_ID");
        }
    }
}
