/*
 * Runs a gun shop carousel. CurrentIndex picks an entry of WeaponArray, and UpdateStatus shows it,
 * fills the stat fields from Specs and chooses the Select, Buy or not-available buttons from
 * PlayerPrefs keys. Coins live under "Coins", defaulting to 500. A purchase runs BuyPopUp, which
 * only checks the balance and opens a confirmation, then BuyGun, which deducts and writes
 * "WeaponIsUnlock"+index. Buying index 4 or 5 also calls TrainerMainMenu and clicks the Mission
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Spec {
	public string Name;
	/// <summary>
	/// Feeds Image.fillAmount, which Unity clamps to 0..1; the other values are shown as text
	/// followed by "%".
	/// </summary>
	public float Fill;
	public float Power;
	public float Range;
	public float Magazine;
	public float Reload;
}
public class WeaponBehaviours : MonoBehaviour {

	[Header("Weapon Objects")]
	[Space(5)]
	public GameObject WeaponParent;
	
	/// <summary>
	/// Indexed by CurrentIndex alongside WeaponArray and Specs, so all three must share the same
	/// order.
	/// </summary>
	public int[] Prices;
	public GameObject[] WeaponArray;
	[Header("Weapon Status")]
	public GameObject SelectButton;
	public GameObject BuyButton;
	public GameObject BuyNotAvailableYet;
	public Text GunPrice;
	public Text GunPrice2;
	public Text BuyPopUpPriceText;
	public GameObject NotEnough;
	public GameObject PopUp;


	[Header("Debug")]
	public int CurrentIndex;

	[Space(5)]
	public Text[] Coin_Texts;
	public Button Mission;

	[Header("Weapon Specs")]
	[Space(5)]

	[Space(3)]
	public Spec[] Specs;
	public Image Power;
	public Text _Power,_Range,_Magazine,_Reload;


	public AudioClip Solid;
	public AudioClip ThatsBeauty;
	void  Awake () {
		CurrentIndex = PlayerPrefs.GetInt("CurrentSelectedGun",0);
		// Gun 0 is marked owned on every Awake, so it always shows Select.
		PlayerPrefs.SetString("WeaponIsUnlock"+0, "UnLocked");
		UpdateStatus();
		
	}

	public void CustomGunSelect(int value){
		CurrentIndex = value;
		UpdateStatus();
	}
	public void Next(){
		if(CurrentIndex < WeaponArray.Length - 1){
			CurrentIndex++;
		}else{
			CurrentIndex = 0;
		}
		UpdateStatus();
	}
	public void Previous(){
		
		if(CurrentIndex > 0){
			CurrentIndex--;
		}else{
			// Wrapping below 0 jumps to fixed index 6, so WeaponArray and Specs need at least
			// seven entries.
			CurrentIndex = 6;
		}
		UpdateStatus();
	}

	public void UpdateStatus(){
		
		foreach(var x in WeaponArray){
			x.SetActive(false);
		}
		WeaponArray[CurrentIndex].SetActive(true);		

		Power.fillAmount = Specs[CurrentIndex].Fill;
		_Power.text = Specs[CurrentIndex].Power.ToString() + "%";
		_Range.text = Specs[CurrentIndex].Range.ToString() + "%";
		_Magazine.text = Specs[CurrentIndex].Magazine.ToString() + "%";
		_Reload.text = Specs[CurrentIndex].Reload.ToString() + "%";

		if(PlayerPrefs.HasKey("WeaponIsUnlock"+CurrentIndex)){
			SelectButton.SetActive(true);
			BuyButton.SetActive(false);
			BuyNotAvailableYet.SetActive(false);
		
		}else{
			CheckBuyAvailbility();
		}

	}
	/// <summary>
	/// Later checks override earlier ones: a missing "SecondTimeDone" or a present "BuySniper"
	/// shows Buy whatever "CanBuyGuns" says. With "SecondTimeDone" set and neither other key
	/// present, only BuyNotAvailableYet shows.
	/// </summary>
	public void CheckBuyAvailbility(){
		
		if(PlayerPrefs.HasKey("CanBuyGuns")){
			SelectButton.SetActive(false);
			BuyButton.SetActive(true);
		
		}else{
			SelectButton.SetActive(false);
			BuyButton.SetActive(false);
			BuyNotAvailableYet.SetActive(false);
			// Turning it off first makes Unity call OnDisable and OnEnable again, so enable-driven
			// effects replay even when it was already active.
			BuyNotAvailableYet.SetActive(true);
		}
		if(!PlayerPrefs.HasKey("SecondTimeDone")){
			BuyNotAvailableYet.SetActive(false);
			SelectButton.SetActive(false);
			BuyButton.SetActive(true);
		}

		if(PlayerPrefs.HasKey("BuySniper")){
			BuyNotAvailableYet.SetActive(false);
			SelectButton.SetActive(false);
			BuyButton.SetActive(true);
		}
	}

	public void SaveGun(){
		PlayerPrefs.SetInt("CurrentSelectedGun",CurrentIndex);
	}

	public void DisplayGunPrice(){
		BuyPopUpPriceText.text = "Do You Want To Buy This Gun For " + Prices[CurrentIndex].ToString();


	}

	public void UpdateCoins(){
		foreach(var x in Coin_Texts){
			// A new player, with no "Coins" saved yet, has 500 here and in both purchase checks.
			x.text = PlayerPrefs.GetInt("Coins",500).ToString();
		}
		
	}
	
	/// <summary>
	/// Deducts on success: 500 coins and a price of 300 saves 200 and returns true, while a price
	/// of 600 gives -100, returns false and writes nothing.
	/// </summary>
	public bool CheckBuyAvailability(int Price){
		UpdateCoins();
		 
		int CurrentCoins = PlayerPrefs.GetInt("Coins",500);
		int LeftCoins = CurrentCoins - Price;
		
		if(LeftCoins >= 0){
			
			PlayerPrefs.SetInt("Coins",LeftCoins);
			UpdateCoins();
			return true;
		}else{
			
		return false;
		
		}

	}

	public void BuyPopUp(){
		int CurrentCoins = PlayerPrefs.GetInt("Coins",500);
		int LeftCoins = CurrentCoins - Prices[CurrentIndex];
		
		if(LeftCoins >= 0){
			
			DisplayGunPrice();
			PopUp.SetActive(true);
			WeaponParent.SetActive(false);
		}else{
			NotEnough.SetActive(false);
			NotEnough.SetActive(true);
		}
	}
	public void BuyGun(){
		if(CheckBuyAvailability(Prices[CurrentIndex])){
			PlayerPrefs.SetString("WeaponIsUnlock"+CurrentIndex,"UnLocked");
			UpdateStatus();
			WeaponParent.SetActive(true);
			PopUp.SetActive(false);

			if(CurrentIndex == 4){
				
				
				
				TrainerMainMenu.Instance.GunBought();
				SaveGun();
				print("m4 unlock");
				Mission.onClick.Invoke();
				GetComponent<AudioSource>().PlayOneShot(ThatsBeauty);
			}
			if(CurrentIndex == 5){
				
				// Removing "BuySniper" stops CheckBuyAvailbility from forcing the Buy button.
				PlayerPrefs.DeleteKey("BuySniper");
				TrainerMainMenu.Instance.CheckStatus();
				PlayerPrefs.SetString("TrainingDone","Ok");
				GetComponent<AudioSource>().PlayOneShot(Solid);
				SaveGun();
				Mission.onClick.Invoke();
			}
		}else{
			NotEnough.SetActive(true);
		}

	}


}
