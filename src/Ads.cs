/*
 * Shows a promo panel with one randomly chosen item 1.5 seconds after load, unless the
 * "WeaponPurchase" preference holds "Success"; in that case the panel and all items stay hidden.
 * Three public handlers open fixed store pages through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ads : MonoBehaviour
{
    public GameObject Ads_Panel;
    public GameObject[] Obj;

    void Awake()
    {
        if (PlayerPrefs.GetString("WeaponPurchase") != "Success")
        {
            Invoke("Activate", 1.5f);
        }

        if (PlayerPrefs.GetString("WeaponPurchase") == "Success")
        {
            Ads_Panel.SetActive(false);
            foreach (var item in Obj)
            {
                item.SetActive(false);
            }
            CancelInvoke("Activate");
        }

    }

    void Activate()
    {
        Ads_Panel.SetActive(true);
        // Random.Range with ints excludes the upper bound, so any index from 0 to Obj.Length - 1
        // can be picked.
        Obj[Random.Range(0, Obj.Length)].SetActive(true);
    }

    public void ArmyFPSGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shooter.game");
    }

    public void FootballGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void DriftingGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.drifting.game&hl=en");
    }
}
