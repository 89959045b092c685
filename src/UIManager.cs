/*
 * Runs the main menu's panel stack and level-select screen, keeping progress and cash in
 * PlayerPrefs. Awake picks the first panel. When a "LevelSelection" key exists it shows panel 2,
 * raises CurrentActivePanel to 1 and deletes the key, so this happens once; otherwise it shows
 * panel 0. CheckValuess then, when "LevelUnlock" is absent, locks every level and reopens the
 * first "UnlockLevels" of them. Back steps CurrentActivePanel down and, from 0, shows panel 7 with
 * an interstitial. RewardText shows the "TotalCash" balance, and other scripts refresh it through
 * the lazily found instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {

	public static UIManager GlobalRefrence;

	/// <summary>
	/// Finds the scene's UIManager on first access and caches it in GlobalRefrence; returns null
	/// when none exists.
	/// </summary>
	public static UIManager instance
	{
		get 
		{
			if (GlobalRefrence == null)
			{
				GlobalRefrence = GameObject.FindObjectOfType<UIManager>(); 
			}

			return GlobalRefrence;
		}
	}

	[Header("MenuPanels")]
	public GameObject[] Refrences;

	[Space(3)]
	[Header("CurrentActivePanel")]
	public int CurrentActivePanel;

	[Space(3)]
	public Text RewardText;

    public string[] Grenadetext;
    public string[] Cashtext;

    public Text Grenade, Cash;

    public GameObject[] LevelsText, LevelsLock;
	public int levelIndex;

    AudioSource audio;
	public AudioClip ClickSound;
	public AudioClip ClickSound2;

	public int RewardedCash;

	public Scrollbar scrolbar;

	/// <summary>
	/// Scrollbar positions indexed by the saved "level" value (default 1), so a saved level of 3
	/// reads levelsvalue[3]; the array must be longer than the highest saved level.
	/// </summary>
	public float[] levelsvalue;

    public Button AllLevelUnlock, AllWeaponUnlock;

    // Use this for initialization
    void Awake () {

		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
        audio = GetComponent<AudioSource>();

		CurrentActivePanel = 0;
	
		if(PlayerPrefs.HasKey("LevelSelection"))
		{
			EnablePanels(2);
			PanelIncreament();
	
			PlayerPrefs.DeleteKey("LevelSelection");
		}
		else
		{
			EnablePanels(CurrentActivePanel);
		}

        CheckValuess();
    }

	void Start()
	{
		RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString(); 

		scrolbar.value = levelsvalue[PlayerPrefs.GetInt("level",1)];
	}

    public void CheckValuess()
    {
        if(PlayerPrefs.HasKey("LevelUnlock"))
        {
        }
        else
        {
            EnableLevelsText(0);
            EnableLevelsButton(0);
            lockLevels();
        }

    }

    /// <summary>
    /// The index argument is not read; every entry is hidden.
    /// </summary>
    public void EnableLevelsText(int index)
    {
        foreach (GameObject t in LevelsText)
        {
            t.SetActive(false);
        }
    }

    public void EnableLevelsButton(int index)
    {
        foreach (GameObject Lvl in LevelsLock)
        {
            Button btn = Lvl.GetComponent<Button>();
            btn.interactable = false; 
        }
    }

    public void lockLevels()
    {
        if (PlayerPrefs.HasKey("LevelUnlock"))
        {
            UnlockAllLevels();
        }
        else
        {
            // Reopens entries 0 to UnlockLevels-1, so a value of 3 opens 0, 1 and 2; a missing key
            // reads 0 and opens none. LevelsText and LevelsLock both need at least that many
            // entries.
            for (int i = 0; i < PlayerPrefs.GetInt("UnlockLevels"); i++)
            {
				LevelsText[i].SetActive(true);
                Button btn = LevelsLock[i].GetComponent<Button>();
                btn.interactable = true;
            }
        }
    }

    public void UnlockAllLevels()
    {
        PlayerPrefs.SetString("LevelUnlock", "Unlock");

        foreach (GameObject t in LevelsText)
        {
            t.SetActive(true);
        }

        foreach (GameObject Lvl in LevelsLock)
        {
            Button btn = Lvl.GetComponent<Button>();
            btn.interactable = true;
        }
    }

    /// <summary>
    /// Hides every panel, then shows only Refrences[index].
    /// </summary>
    public void EnablePanels(int index)
	{
		foreach(GameObject x in Refrences)
		{
			x.SetActive(false);

		}

		//Enabling It
		Refrences[index].SetActive(true);
	}

	public void Back(){

		// Index 7 is the panel shown when backing out of the root panel.
		if(CurrentActivePanel <= 0)
		{
			EnablePanels(7);

            GameObject.Find("AdCallBacks").GetComponent<AdCallBacks>().ShowAdMobInterstial();
        }
		else
		{
		
			if(CurrentActivePanel > 0)
			{	CurrentActivePanel--; }
	
			EnablePanels(CurrentActivePanel);
		}
	}

	public void SetManualpanelActive(int index)
	{
		CurrentActivePanel = index;
	}

	public void PanelIncreament()
	{	CurrentActivePanel++;}

	public void textChange(){
        Grenade.text = Grenadetext[levelIndex]; 
        Cash.text =  Cashtext [levelIndex];


	}

	public void OnClick()
	{
	audio.PlayOneShot (ClickSound);
	}

	public void OnClick2()
	{
	audio.PlayOneShot (ClickSound2);
	}

	/// <summary>
	/// Adds RewardedCash to "TotalCash" as soon as the show call returns, then refreshes
	/// RewardText; 1200 plus 300 shows 1500.
	/// </summary>
	public void RewardedVideo(){


		if( Application.internetReachability != NetworkReachability.NotReachable  )
		{
		

			if( AdsController.Instance.IsUnityRewardedVideoReady()){
                AdsController.Instance.ShowUnityRewardedvideo();

                PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + RewardedCash);
				RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString();

			}
	else
			{
                
				Debug.Log("RewardedVideo Not Available");
			}
		
		}
		else
		{
			Debug.Log("Inetrnet Not Available *RewardedVideo* ");
		}

	}

    public void DisableLevelsBtn()
    {
        AllLevelUnlock.gameObject.SetActive(false);
    }
    public void DisableWeaponBtn()
    {
        AllWeaponUnlock.gameObject.SetActive(false);
    }

}
