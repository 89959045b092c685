/*
 * Runs a second weapon shop paid from "TotalCash", the balance UIManager displays. Each of seven
 * buyable guns has an ownership flag in PlayerPrefs where 1 means owned, and CheckWeapon mirrors
 * those flags onto the WeaponLock overlays and button interactivity. GunsPrice shows a locked
 * gun's price and its Purchase button. The matching Lock method deducts WeaponPrice, sets the
 * flag, reruns CheckWeapon and refreshes UIManager's cash text. _WeaponSelection records an owned
 * gun's choice in PlayerPrefs keys and swaps the purchase controls for Equip, while
 * EnableGunsImage shows one preview and loads its five stats into sliders.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WeaponSelection : MonoBehaviour
{
	public static WeaponSelection GlobalRefrence;

	/// <summary>
	/// Finds the scene's WeaponSelection on first access and caches it; returns null when none
	/// exists.
	/// </summary>
	public static WeaponSelection Instance
	{
		get 
		{
			if (GlobalRefrence == null)
			{
				GlobalRefrence = GameObject.FindObjectOfType<WeaponSelection>(); 
			}

			return GlobalRefrence;
		}
	}

	[Header("Weapons")]
	public Button MP5;
	public Button AK47, ShotGun, M4, ScarL, RailGun, BeamGun,FlamGun;

	[Space(5)]
	[Header("Weapons Lock")]
	public Button[] WeaponLock;
	public int[] WeaponPrice;

	[Header("Weapons Price")]
	public GameObject[] GunsImage;
	public Text WeaponPriceText;

	[Header("Guns Properties Bar")]
	public Slider[] PropertiesBar;



	[Space(5)]
	[Header("Values")]
	public float[] Damage;
	public float[] FireRate;
	public float[] ReloadTime;
	public float[] BuletSpread;
	public float[] Accuracy;

	[Space(5)]
	private int currentgun;

	public Button Equip;
	public Button[] Purchase;
	public GameObject NotEnoughCash;

	void Awake()
	{
		EnableGunsImage(currentgun);

		// Purchase buttons start hidden until GunsPrice shows one.
		foreach(Button p in Purchase)
		{
			p.gameObject.SetActive(false);
		}

	}



	public void EnableGunsImage(int index)
	{
		foreach(GameObject  gun in GunsImage)
		{
			gun.SetActive(false);
		}

		//EnableIT
		
		GunsImage[index].SetActive(true);

		//for Bar	
		PropertiesValue(index); 	//Percentage  

	
	}



	/// <summary>
	/// Bar order is damage, fire rate, reload time, spread, accuracy; PropertiesBar needs five
	/// sliders and each array an entry at index.
	/// </summary>
	public void PropertiesValue(int index)
	{
		PropertiesBar[0].value = Damage[index];

		PropertiesBar[1].value = FireRate[index];

		PropertiesBar[2].value = ReloadTime[index];

		PropertiesBar[3].value = BuletSpread[index];

		PropertiesBar[4].value = Accuracy[index];
	}

    private void Start()
    {
		// Runs in Start, after every Awake, so the lock overlays reflect saved flags when the menu
		// first shows.
		CheckWeapon();
    }

    /// <summary>
    /// Indexes 1 to 5 write "Weapon" (4, 5, 3, 6, 15) with category "Assault", and indexes 6 to 8
    /// write "AssaultWeapon" 0 to 2 with "Exective"; index 2, for example, gives Weapon=5. Each
    /// branch leaves the other integer key at its earlier value. Any other index writes nothing yet
    /// still switches the buttons.
    /// </summary>
    public void _WeaponSelection(int WeaponIndex) {

		if (WeaponIndex ==1) {

            PlayerPrefs.SetInt("Weapon", 4);
			PlayerPrefs.SetString("Weapons", "Assault");
		}



		if (WeaponIndex == 2) {



			PlayerPrefs.SetInt("Weapon", 5);
			PlayerPrefs.SetString ("Weapons", "Assault");
		}

		if (WeaponIndex == 3) {


			PlayerPrefs.SetInt ("Weapon", 3);
			PlayerPrefs.SetString ("Weapons", "Assault");
		}

		if (WeaponIndex == 4) {


			PlayerPrefs.SetInt ("Weapon", 6);
			PlayerPrefs.SetString ("Weapons", "Assault");
		}
		if (WeaponIndex == 5) {


			PlayerPrefs.SetInt ("Weapon", 15);
			PlayerPrefs.SetString ("Weapons", "Assault");
		}
		if (WeaponIndex == 6) {
			PlayerPrefs.SetInt("AssaultWeapon",0);
			
			
			PlayerPrefs.SetString ("Weapons", "Exective");
		}
		if (WeaponIndex == 7) {
			PlayerPrefs.SetInt("AssaultWeapon",1);

			
			
			PlayerPrefs.SetString ("Weapons", "Exective");
		}

		if (WeaponIndex == 8) {
			PlayerPrefs.SetInt("AssaultWeapon",2);

			
			
			PlayerPrefs.SetString ("Weapons", "Exective");
		}
		//Disables Purchase
		Equip.gameObject.SetActive(true);
		WeaponPriceText.gameObject.SetActive(false);
		foreach(Button Pur in Purchase)
		{
			Pur.gameObject.SetActive(false);
		}
	
	}
	


	/// <summary>
	/// Index 2 shows "Price: " with WeaponPrice[2] and only Purchase[2], and hides Equip.
	/// </summary>
	public void GunsPrice(int index)
	{
		WeaponPriceText.text = "Price: " + WeaponPrice[index];

		WeaponPriceText.gameObject.SetActive(true);
		
		foreach(Button Pur in Purchase)
		{
			Pur.gameObject.SetActive(false);
		}
		Purchase[index].gameObject.SetActive(true);
		Equip.gameObject.SetActive(false);
	}

 	/// <summary>
 	/// Hides Equip as well, leaving no purchase or equip control visible.
 	/// </summary>
 	public void DisableGunsPrice()
	{
		foreach(Button Pur in Purchase)
		{
			Pur.gameObject.SetActive(false);
		}
		Equip.gameObject.SetActive(false);
		WeaponPriceText.gameObject.SetActive(false);
	}
  


	//LockingOrDisabling

	public void CheckWeapon()
	{
		//AK47
		if(PlayerPrefs.GetInt("AK47") == 0)
		{
			// A missing key reads 0, so an unbought gun starts locked; a value other than 0 or 1
			// matches neither test and leaves the overlay and button as they were.
			WeaponLock[0].gameObject.SetActive(true);
			AK47.interactable = false;
		}
		if(PlayerPrefs.GetInt("AK47") == 1)
		{
			WeaponLock[0].gameObject.SetActive(false);
			AK47.interactable  = true;
		}

		//ShotGun
		if(PlayerPrefs.GetInt("ShotGun") == 0)
		{
			WeaponLock[1].gameObject.SetActive(true);
			ShotGun.interactable = false;

		}
		if(PlayerPrefs.GetInt("ShotGun") == 1)
		{
			WeaponLock[1].gameObject.SetActive(false);
			ShotGun.interactable  =true;

		}

		//M4
		if(PlayerPrefs.GetInt("M4") == 0)
		{
			WeaponLock[2].gameObject.SetActive(true);
			M4.interactable = false;

		}
		if(PlayerPrefs.GetInt("M4") == 1)
		{
			WeaponLock[2].gameObject.SetActive(false);
			M4.interactable  = true;

		}
		//ScarL
		if(PlayerPrefs.GetInt("ScarL") == 0)
		{
			WeaponLock[3].gameObject.SetActive(true);
			ScarL.interactable = false;

		}
		if(PlayerPrefs.GetInt("ScarL") == 1)
		{
			WeaponLock[3].gameObject.SetActive(false);
			ScarL.interactable  = true;

		}

		//RailGun
		if(PlayerPrefs.GetInt("RailGun") == 0)
		{
			WeaponLock[4].gameObject.SetActive(true);
			RailGun.interactable = false;

		}
		if(PlayerPrefs.GetInt("RailGun") == 1)
		{
			WeaponLock[4].gameObject.SetActive(false);
			RailGun.interactable  = true;

		}

		//Beam
		if(PlayerPrefs.GetInt("BeamGun") == 0)
		{
			WeaponLock[5].gameObject.SetActive(true);
			BeamGun.interactable = false;
		

		}
		if(PlayerPrefs.GetInt("BeamGun") == 1)
		{
			WeaponLock[5].gameObject.SetActive(false);
			BeamGun.interactable  =true;

		}

		//Flame
		if(PlayerPrefs.GetInt("FlameGun") == 0)
		{
			WeaponLock[6].gameObject.SetActive(true);
			FlamGun.interactable  =false;

		}
		if(PlayerPrefs.GetInt("FlameGun") == 1)
		{
			WeaponLock[6].gameObject.SetActive(false);
			FlamGun.interactable = true;

		}




	}

	/// <summary>
	/// With TotalCash 1000 and WeaponPrice[0] 700, saves 300, sets "AK47" to 1 and hides the price
	/// controls; with 600 it only shows NotEnoughCash. CheckWeapon and the cash text refresh run in
	/// both cases.
	/// </summary>
	public void LockAK47()
	{
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[0])
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[0]);

            PlayerPrefs.SetInt("AK47", 1);
            WeaponLock[0].gameObject.SetActive(false);

            DisableGunsPrice();
            // Only the AK47 and ShotGun purchases report an achievement.
            PlayServicesManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_AK47");
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[0])
        {
            NotEnoughCash.SetActive(true);
        }
		CheckWeapon();
		// UIManager.instance must find a UIManager in the scene, or this line throws.
		UIManager.instance.RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}

	public void LockShotGun()
	{
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[1])
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[1]);

            PlayerPrefs.SetInt("ShotGun", 1);
            WeaponLock[1].gameObject.SetActive(false);

            DisableGunsPrice();
            
			PlayServicesManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_SHOTGUN");
		}
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[1])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
		UIManager.instance.RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}

	public void LockM4()
	{
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[2])
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[2]);

            PlayerPrefs.SetInt("M4", 1);
            WeaponLock[2].gameObject.SetActive(false);

            DisableGunsPrice();
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[2])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
		UIManager.instance.RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}

    public void LockScarL()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[3])
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[3]);

            PlayerPrefs.SetInt("ScarL", 1);
            WeaponLock[3].gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[3])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
		UIManager.instance.RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString();

        // Unlike the other Lock methods, this hides the price controls after a failed purchase as
        // well.
        DisableGunsPrice();
    }

	public void LockRailGun()
	{
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[4])
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[4]);

            PlayerPrefs.SetInt("RailGun", 1);
            WeaponLock[4].gameObject.SetActive(false);

            DisableGunsPrice();
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[4])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
		UIManager.instance.RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}

    public void LockBeamGun()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[5])
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[5]);

            PlayerPrefs.SetInt("BeamGun", 1);
            WeaponLock[5].gameObject.SetActive(false);

            DisableGunsPrice();
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[5])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
		UIManager.instance.RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}

    public void LockFlameGun()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[6])
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[6]);

            PlayerPrefs.SetInt("FlameGun", 1);
            WeaponLock[6].gameObject.SetActive(false);

            DisableGunsPrice();
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[6])
        {
            NotEnoughCash.SetActive(true);
		
		}
		CheckWeapon();
		UIManager.instance.RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}

    /// <summary>
    /// Sets all seven ownership flags without touching TotalCash, then refreshes the overlays.
    /// </summary>
    public void UnlockAllWeapon()
    {

        PlayerPrefs.SetInt("AK47", 1);
        PlayerPrefs.SetInt("ScarL", 1);
        PlayerPrefs.SetInt("M4", 1);
        PlayerPrefs.SetInt("ShotGun", 1);
        PlayerPrefs.SetInt("BeamGun", 1);
        PlayerPrefs.SetInt("RailGun", 1);
        PlayerPrefs.SetInt("FlameGun", 1);
        PlayerPrefs.SetInt("ShotGun", 1);
        CheckWeapon();

        DisableGunsPrice();
        
    }

}
