/*
 * Runs a weapon shop screen and keeps its ownership, selection and cash state in PlayerPrefs.
 * Start refreshes the lock icons from the per-gun ownership keys, picks a default gun on first
 * run, and shows the level gun that matches the stored selection. A buy method deducts the price
 * from "TotalCash", marks the gun owned and selects it through _WeaponSelection, then refreshes
 * the locks and the cash label. Previews go through EnableGunsImage, which shows one gun image and
 * fills the five stat sliders from the parallel value arrays at the same index. GunsPrice and
 * DisableGunsPrice show or hide the price text along with the matching Purchase button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour {
    public static ShopMenu GlobalRefrence;
    /// <summary>
    /// Finds the first ShopMenu in the scene on first access and caches it. If none is loaded it
    /// returns null and searches again on the next access.
    /// </summary>
    public static ShopMenu instance
    {
        get
        {
            if (GlobalRefrence == null)
            {
                GlobalRefrence = FindObjectOfType<ShopMenu>();
            }
            return GlobalRefrence;
        }
    }

    [Header("Weapons")]
    public Button MP5;
    /// <summary>
    /// CheckWeapon turns these buttons on or off. WeaponLock entries 0 to 6 pair with AK47 through
    /// FlamGun in declared order.
    /// </summary>
    public Button AK47;
    public Button ShotGun;
    public Button M4;
    public Button ScarL;
    public Button RailGun;
    public Button BeamGun;
    public Button FlamGun;
    
    [Space(5)]
    [Header("Weapons Lock")]
    public Button[] WeaponLock;
    /// <summary>
    /// Indexed like WeaponLock by the buy methods and like Purchase by GunsPrice, so those three
    /// arrays must stay aligned.
    /// </summary>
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
    int currentgun;
    private void Awake()
    {
        EnableGunsImage(currentgun);
        // Buy buttons start hidden so that none shows before a price has been opened.
        foreach (Button item in Purchase)
        {
            item.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hides every gun image, shows only the one at index, then refreshes the sliders for that gun.
    /// An index past the end of any array throws.
    /// </summary>
    public void EnableGunsImage(int index)
    {
        foreach(GameObject Gun in GunsImage)
        {
            Gun.SetActive(false);
            
        }
        GunsImage[index].SetActive(true);
        PropertiesValue(index);
    }
    public void PropertiesValue(int index)
    {
        // Slider.value is clamped to each slider's min and max, so a stat outside that range shows
        // as full or empty.
        PropertiesBar[0].value = Damage[index];
        PropertiesBar[1].value = FireRate[index];
        PropertiesBar[2].value = ReloadTime[index];
        PropertiesBar[3].value = BuletSpread[index];
        PropertiesBar[4].value = Accuracy[index];
    }
    void Start() {
        // Locks are refreshed before any selection, so the buttons reflect ownership as soon as
        // the screen starts.
        CheckWeapon();

        // With no gun chosen yet in either shop, the first gun is selected so "Weapon" gets a value.
        if (!PlayerPrefs.HasKey("Weapons"))
            _WeaponSelection(1);
        Debug.Log("Selected Gun" + PlayerPrefs.GetInt("Weapon").ToString());

        // Shows the level gun for whatever selection is now stored, including the default just
        // written.
        CurrentSelectedGun();
    }

    /// <summary>
    /// Maps a shop slot from 1 to 8 to stored keys and shows level gun slot minus one. Slots 1 to 5
    /// write a "Weapon" code (4, 5, 3, 6, 15) and set "Weapons" to "Assault". Slots 6 to 8 write
    /// "AssaultWeapon" 0 to 2 and set "Weapons" to "Exective". Each branch leaves the other key
    /// untouched, and CurrentSelectedGun reads these same pairs back. Any other value changes no
    /// keys and only hides the price UI.
    /// </summary>
    public void _WeaponSelection(int WeaponIndex)
    {
        if (WeaponIndex == 1)
        {
            PlayerPrefs.SetInt("Weapon", 4);
            PlayerPrefs.SetString("Weapons", "Assault");
            EnableLevelsGuns(0);
        }
        if (WeaponIndex == 2)
        {
            PlayerPrefs.SetInt("Weapon", 5);
            PlayerPrefs.SetString("Weapons", "Assault");
            PlayerPrefs.SetString("FirstGun", "select");
            EnableLevelsGuns(1);
        }
        if (WeaponIndex == 3)
        {
            PlayerPrefs.SetInt("Weapon", 3);
            PlayerPrefs.SetString("Weapons", "Assault");
            PlayerPrefs.SetString("FirstGun", "select");
            EnableLevelsGuns(2);
        }
        if (WeaponIndex == 4)
        {
            PlayerPrefs.SetInt("Weapon", 6);
            PlayerPrefs.SetString("Weapons", "Assault");
            EnableLevelsGuns(3);
        }
        if (WeaponIndex == 5)
        {
            PlayerPrefs.SetInt("Weapon", 15);
            PlayerPrefs.SetString("Weapons", "Assault");
            EnableLevelsGuns(4);
        }
        
        if (WeaponIndex == 6)
        {
            PlayerPrefs.SetInt("AssaultWeapon", 0);
            PlayerPrefs.SetString("Weapons", "Exective");
            EnableLevelsGuns(5);
        }
        if (WeaponIndex == 7)
        {
            PlayerPrefs.SetInt("AssaultWeapon", 1);
            PlayerPrefs.SetString("Weapons", "Exective");
            EnableLevelsGuns(6);
        }
        if (WeaponIndex == 8)
        {
            PlayerPrefs.SetInt("AssaultWeapon", 2);
            PlayerPrefs.SetString("Weapons", "Exective");
            EnableLevelsGuns(7);
        }

        // Every selection hides the price text and all buy buttons, whichever slot was chosen.
        WeaponPriceText.gameObject.SetActive(false);
        foreach (Button item in Purchase)
        {
            item.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Hides every level gun and shows only the one at index. Slots 6 to 8 need at least eight
    /// entries here.
    /// </summary>
    public void EnableLevelsGuns(int index)
    {

        foreach (GameObject item in LevelsGuns)
        {
            item.SetActive(false);
        }
        LevelsGuns[index].SetActive(true);

    }
    /// <summary>
    /// For example, GunsPrice(2) shows "Price: " followed by WeaponPrice[2], and only Purchase[2]
    /// is visible.
    /// </summary>
    public void GunsPrice(int index)
    {
        WeaponPriceText.text = "Price: " + WeaponPrice[index];
        WeaponPriceText.gameObject.SetActive(true);
        foreach (Button item in Purchase)
        {
            item.gameObject.SetActive(false);
        }
        Purchase[index].gameObject.SetActive(true);
    }
    public void DisableGunsPrice()
    {
        foreach (Button item in Purchase)
        {
            item.gameObject.SetActive(false);
        }
        WeaponPriceText.gameObject.SetActive(false);
    }
    /// <summary>
    /// An unset ownership key reads 0, so the gun shows as locked and its button is disabled, and a
    /// stored 1 unlocks it. Any other stored value matches neither branch, which leaves that lock
    /// icon and button as they were.
    /// </summary>
    public void CheckWeapon()
    {
        if (PlayerPrefs.GetInt("AK47") == 0)
        {
            WeaponLock[0].gameObject.SetActive(true);
            AK47.interactable = false;
        }
        if (PlayerPrefs.GetInt("AK47") == 1)
        {
            WeaponLock[0].gameObject.SetActive(false);
            AK47.interactable = true;
        }
        if (PlayerPrefs.GetInt("ShotGun") == 0)
        {
            WeaponLock[1].gameObject.SetActive(true);
            ShotGun.interactable = false;
        }
        if (PlayerPrefs.GetInt("ShotGun") == 1)
        {
            WeaponLock[1].gameObject.SetActive(false);
            ShotGun.interactable = true;
        }
        if (PlayerPrefs.GetInt("M4") == 0)
        {
            WeaponLock[2].gameObject.SetActive(true);
            M4.interactable = false;
        }
        if (PlayerPrefs.GetInt("M4") == 1)
        {
            WeaponLock[2].gameObject.SetActive(false);
            M4.interactable = true;
        }
        if (PlayerPrefs.GetInt("ScarL") == 0)
        {
            WeaponLock[3].gameObject.SetActive(true);
            ScarL.interactable = false;
        }
        if (PlayerPrefs.GetInt("ScarL") == 1)
        {
            WeaponLock[3].gameObject.SetActive(false);
            ScarL.interactable = true;
        }
        if (PlayerPrefs.GetInt("RailGun") == 0)
        {
            WeaponLock[4].gameObject.SetActive(true);
            RailGun.interactable = false;
        }
        if (PlayerPrefs.GetInt("RailGun") == 1)
        {
            WeaponLock[4].gameObject.SetActive(false);
            RailGun.interactable = true;
        }
        if (PlayerPrefs.GetInt("BeamGun") == 0)
        {
            WeaponLock[5].gameObject.SetActive(true);
            BeamGun.interactable = false;
        }
        if (PlayerPrefs.GetInt("BeamGun") == 1)
        {
            WeaponLock[5].gameObject.SetActive(false);
            BeamGun.interactable = true;
        }
        if (PlayerPrefs.GetInt("FlameGun") == 0)
        {
            WeaponLock[6].gameObject.SetActive(true);
            FlamGun.interactable = false;
        }
        if (PlayerPrefs.GetInt("FlameGun") == 1)
        {
            WeaponLock[6].gameObject.SetActive(false);
            FlamGun.interactable = true;
        }
    }
    /// <summary>
    /// Buys the gun at price index 0. With "TotalCash" at 1000 and WeaponPrice[0] at 600, 400 is
    /// stored, "AK47" becomes 1 and slot 2 is selected. With 500, only NotEnoughCash is shown and
    /// nothing is deducted. Either way, locks and the cash label are refreshed afterwards.
    /// </summary>
    public void LockAK47()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[0]) {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[0]);
            PlayerPrefs.SetInt("AK47", 1);
            WeaponLock[0].gameObject.SetActive(false);
            
            EnableLevelsGuns(1);
            DisableGunsPrice();
            _WeaponSelection(2);
            CheckWeapon();
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[0])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
        RemainingCash();
    }
    /// <summary>
    /// Each buy method follows one pattern: price index n, its ownership key, then selection slot n
    /// + 2. Here index 1 leads to slot 3.
    /// </summary>
    public void LockShotGun()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[1]) {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[1]);
            PlayerPrefs.SetInt("ShotGun", 1);
            WeaponLock[1].gameObject.SetActive(false);
            DisableGunsPrice();
            _WeaponSelection(3);
            // The achievement is reported only on a successful purchase.
            PlayServicesManager.Instance.UnlockAchievement("YOUR_SHOTGUN_ACHIEVEMENT_ID");
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[1])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
        RemainingCash();
    }
    public void LockM4()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[2]) {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[2]);
            PlayerPrefs.SetInt("M4", 1);
            WeaponLock[2].gameObject.SetActive(false);
            DisableGunsPrice();
            _WeaponSelection(4);
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[2])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
        RemainingCash();
    }
    public void LockScarL()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[3]) {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[3]);
            PlayerPrefs.SetInt("ScarL", 1);
            WeaponLock[3].gameObject.SetActive(false);
            DisableGunsPrice();
            _WeaponSelection(5);
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[3])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
        RemainingCash();
    }
    /// <summary>
    /// Price index 4 leads to slot 6, which writes "AssaultWeapon" 0 and sets "Weapons" to
    /// "Exective" instead of writing "Weapon".
    /// </summary>
    public void LockRailGun()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[4]) {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[4]);
            PlayerPrefs.SetInt("RailGun", 1);
            WeaponLock[4].gameObject.SetActive(false);
            DisableGunsPrice();
            _WeaponSelection(6);
            DisableGunsPrice();
            PlayServicesManager.Instance.UnlockAchievement("YOUR_RAILGUN_ACHIEVEMENT_ID");
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[4])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
        RemainingCash();
    }
    public void LockBeamGun()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[5]) {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[5]);
            PlayerPrefs.SetInt("BeamGun", 1);
            WeaponLock[5].gameObject.SetActive(false);
            DisableGunsPrice();
            _WeaponSelection(7);
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[5])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
        RemainingCash();
    }
    public void LockFlameGun()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= WeaponPrice[6]) {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponPrice[6]);
            PlayerPrefs.SetInt("FlameGun", 1);
            WeaponLock[6].gameObject.SetActive(false);
            DisableGunsPrice();
            _WeaponSelection(8);
        }
        else if (PlayerPrefs.GetInt("TotalCash") < WeaponPrice[6])
        {
            NotEnoughCash.SetActive(true);
        }
        CheckWeapon();
        RemainingCash();
    }
    /// <summary>
    /// Marks every gun owned without touching cash or the current selection, then refreshes the
    /// locks and hides the price UI.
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
    /// <summary>
    /// Indexed like WeaponPrice, so GunsPrice shows the button at the same index as the price it
    /// displays.
    /// </summary>
    public Button[] Purchase;
    /// <summary>
    /// Shown by the buy methods when cash is short. Nothing in this class hides it again.
    /// </summary>
    public GameObject NotEnoughCash;
    public GameObject[] LevelsGuns;

    /// <summary>
    /// "Weapon" is read while "Weapons" is "Assault", "AssaultWeapon" otherwise; "AssaultWeapon"
    /// reads as 0 when unset, so any other "Weapon" value falls through to level gun 5.
    /// </summary>
    public void CurrentSelectedGun()
    {
        // For example, "Assault" with "Weapon" 6 shows level gun 3, and "Exective" with
        // "AssaultWeapon" 2 shows level gun 7.
        bool assault = PlayerPrefs.GetString("Weapons") == "Assault";
        if (assault && PlayerPrefs.GetInt("Weapon") == 4)
        {
            EnableLevelsGuns(0);
        }else if (assault && PlayerPrefs.GetInt("Weapon") == 5)
        {
            EnableLevelsGuns(1);
        }else if (assault && PlayerPrefs.GetInt("Weapon") == 3)
        {
            EnableLevelsGuns(2);
        }else if (assault && PlayerPrefs.GetInt("Weapon") == 6)
        {
            EnableLevelsGuns(3);
        }
        else if (assault && PlayerPrefs.GetInt("Weapon") == 15)
        {
            EnableLevelsGuns(4);
        }
        else if (PlayerPrefs.GetInt("AssaultWeapon") == 0)
        {
            EnableLevelsGuns(5);
        }
        else if (PlayerPrefs.GetInt("AssaultWeapon") == 1)
        {
            EnableLevelsGuns(6);
        }
        else if (PlayerPrefs.GetInt("AssaultWeapon") == 2)
        {
            EnableLevelsGuns(7);
        }
    }
    /// <summary>
    /// Writes the stored cash into UIManager's RewardText, so a UIManager instance must exist in
    /// the scene.
    /// </summary>
    public void RemainingCash()
    {
        UIManager.instance.RewardText.text = PlayerPrefs.GetInt("TotalCash").ToString();
    }
}
