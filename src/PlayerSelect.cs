/*
 * Shows either a first-time selection object (element 0) or elements 1 and 2, depending on the
 * saved "SelectPlayer" key. SelectPlayer swaps to elements 1 and 2 after two seconds and saves the
 * key once, so later loads skip the selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSelect : MonoBehaviour
{
    public GameObject[] Refernce;
    private void Awake()
    {
        if (!PlayerPrefs.HasKey("SelectPlayer"))
        {
            Refernce[0].SetActive(true);
            Refernce[1].SetActive(false);
            Refernce[2].SetActive(false);

        }
        // A key holding any other value matches neither branch and leaves the scene's defaults.
        if (PlayerPrefs.GetString("SelectPlayer") == "Select")
        {
            Refernce[0].SetActive(false);
            Refernce[1].SetActive(true);
            Refernce[2].SetActive(true);
        }
    }
    public void SelectPlayer()
    {
        StartCoroutine(LoadingScreen());
        if (!PlayerPrefs.HasKey("SelectPlayer"))
        {
            PlayerPrefs.SetString("SelectPlayer", "Select");
        }
    }
    IEnumerator LoadingScreen()
    {
        yield return new WaitForSeconds(2f);
        Refernce[0].SetActive(false);
        Refernce[1].SetActive(true);
        Refernce[2].SetActive(true);
    }
}
