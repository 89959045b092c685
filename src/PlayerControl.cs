/*
 * Switches between two player control setups, each a control object with its own UI, by activating
 * one pair and hiding the other. Start picks the setup from the saved "Weapons" string; any other
 * value leaves the scene's initial activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    public static PlayerControl playerController;
    [Header("PlayerCamera")]
    public Camera RFPSControl;
    public GameObject EasyWeaponControl;
    [Header("UIControlButton")]
    public GameObject RFPSControlUI;
    public GameObject EasyWeaponControlUI;
    [Header("Switch Control Button")]
    public Button Control1;
    public Button Control2;

    public static bool isController;
    void Start()
    {
        // The static reference is set in Start, so scripts that read it in their own Awake may
        // find it unset.
        playerController = this;
        if(PlayerPrefs.GetString("Weapons") == "Assault")
        {
            Controller1();
            Debug.Log("AssualtWeapon");

        }
        else if(PlayerPrefs.GetString("Weapons") == "Exective")
        {
            // Enables the first setup and switches to the second 0.1 s later, so both setups are
            // activated once before the second stays on.
            StartCoroutine(ActiveControl());
            Debug.Log("ExectiveWeapon");

               
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Controller1()
    {
        RFPSControl.gameObject.SetActive(true);
        EasyWeaponControl.SetActive(false);
        RFPSControlUI.SetActive(true);
        EasyWeaponControlUI.SetActive(false);
    }
    public void  Controller2()
    {
        EasyWeaponControl.SetActive(true);
        RFPSControl.gameObject.SetActive(false);
        EasyWeaponControlUI.SetActive(true);
        RFPSControlUI.SetActive(false);
    }
    IEnumerator ActiveControl()
    {
        yield return new WaitForSeconds(0);
        Controller1();
        yield return new WaitForSeconds(0.1f);
        Controller2();
    }
}
