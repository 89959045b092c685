/*
 * Handles main-menu choices saved to PlayerPrefs: the chosen level with its grenade and cash
 * texts, the game mode taken from the clicked button's name, and a scene index that SceneLoad_
 * loads after one second. SetSceneLoad stores the index only when the saved mode contains
 * "Mission" or "Survival".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using  UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public static MainMenu GlobalRefrence;

    int SceneIndex;

    public static MainMenu instance
    {
        get
        {
            if (GlobalRefrence == null)
            {
                GlobalRefrence = FindObjectOfType<MainMenu>();


            }
            return GlobalRefrence;
        }
    }
    void Start()
    {
        Cursor.lockState = CursorLockMode.None;
    }



    public void levels(int index)
    {
        PlayerPrefs.SetInt("level", index);
        // The index must be valid for both of UIManager's text arrays.
        UIManager.instance.Grenade.text = UIManager.instance.Grenadetext[index];
        UIManager.instance.Cash.text = UIManager.instance.Cashtext[index];
        if (PlayerPrefs.GetString("MissionMode").Contains("Mission"))
        {
        }
        if (PlayerPrefs.GetString("SurvivalMode").Contains("Survival"))
        {
        }
     
    }
    public void SelectMode()
    {
        // Stores the name of the clicked object, so mode buttons must have names that contain
        // "Mission" or "Survival".
        PlayerPrefs.SetString("Mode", EventSystem.current.currentSelectedGameObject.name);
        Debug.Log("CurrentMode" + EventSystem.current.currentSelectedGameObject.name);

    }

    /// <summary>
    /// Any other mode leaves SceneIndex unchanged. It is 0 until first set, so SceneLoad_ would
    /// then load build index 0.
    /// </summary>
    public void SetSceneLoad(int index)
    {
        if (PlayerPrefs.GetString("Mode").Contains("Mission"))
        {           
            SceneIndex = index;
            Debug.Log("SceneIndex" + SceneIndex);

        }
        else if (PlayerPrefs.GetString("Mode").Contains("Survival"))
        {
            
            SceneIndex = index;
            Debug.Log("SceneIndex11" + SceneIndex);
        }

    }
    public void SceneLoad_()
    {
        StartCoroutine(LoadSceneByWait());
        Debug.Log("SceneLoad" + SceneIndex);
        
    }
    IEnumerator LoadSceneByWait()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneIndex);
    }
    public void OnClickAction()
    {
        Application.Quit();
        Debug.Log("<b><color=red>Application.Quit</color></b>");
    }
}
