/*
 * Drives a first-run guided flow on a menu by showing or hiding five GameObject groups based on
 * PlayerPrefs flags. Once "TrainingDone" exists, Start hides every group and nothing else runs.
 * Otherwise CheckStatus settles each group in turn and may open MenuManager panels, disable
 * buttons or simulate gun clicks. GunBought records the second step and re-evaluates, so the flow
 * advances by setting keys and calling CheckStatus again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TrainerMainMenu : MonoBehaviour
{
    public static TrainerMainMenu GlobalRefrence;
    /// <summary>
    /// Finds the first TrainerMainMenu in the scene on first access and caches it. If none is
    /// loaded it returns null and searches again on the next access.
    /// </summary>
    public static TrainerMainMenu Instance
    {
        get
        {
            if (GlobalRefrence == null)
            {
                GlobalRefrence = FindObjectOfType<TrainerMainMenu>();
            }
            return GlobalRefrence;
        }
    }

    [Space(5)]
    public GameObject[] ObjectsToEnable_01;
    [Space(5)]
    public GameObject[] ObjectsToEnable_02;
    [Space(5)]
    public GameObject[] ObjectsToEnable_03;
    public Button MissionButton;
    public Image BgImage;
    public Color DisbaleColor;
    [Space(5)]
    public GameObject[] ObjectsToEnable_04;
    /// <summary>
    /// CheckStatus clicks Guns[6] and Guns[3], so at least seven buttons are required.
    /// </summary>
    public Button[] Guns;
    public GameObject WeaponModels;
    public GameObject[] Generic_Missions_05;

    /// <summary>
    /// Inspector switches. When one is false, its group stays hidden whatever flags are stored.
    /// </summary>
    public bool Show_01;
    public bool Show_02;
    void Start()
    {
        if (!PlayerPrefs.HasKey("TrainingDone"))
        {
            CheckStatus();
        }
        else
        {
            foreach (GameObject item in ObjectsToEnable_01)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in ObjectsToEnable_02)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in ObjectsToEnable_03)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in ObjectsToEnable_04)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in Generic_Missions_05)
            {
                item.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each block checks only whether a key exists, never its value. Later blocks can undo earlier
    /// ones: with both "PlayChallengeMode" and "ShowGeneric" present, Generic_Missions_05 is hidden
    /// by the first block and shown again by the last.
    /// </summary>
    public void CheckStatus()
    {
        if (Show_01)
        {
            if (PlayerPrefs.HasKey("FirstTimeDone"))
            {
                foreach (GameObject item in ObjectsToEnable_01)
                {
                    item.SetActive(false);
                }
            }
            else
            {
                foreach (GameObject item in ObjectsToEnable_01)
                {
                    item.SetActive(true);
                }
            }
        }
        else
        {
            foreach (GameObject item in ObjectsToEnable_01)
            {
                item.SetActive(false);
            }
        }
        
        // The second group shows only between steps, when "FirstTimeDone" exists and
        // "SecondTimeDone" does not.
        if (Show_02)
        {
            if (PlayerPrefs.HasKey("FirstTimeDone"))
            {
                if (PlayerPrefs.HasKey("SecondTimeDone"))
                {
                    foreach (GameObject item in ObjectsToEnable_02)
                    {
                        item.SetActive(false);
                    }
                }
                else
                {
                    foreach (GameObject item in ObjectsToEnable_02)
                    {
                        item.SetActive(true);
                    }
                    // Invoking the click runs Guns[6]'s listeners as if it were pressed, each time
                    // this branch runs.
                    Guns[6].onClick.Invoke();
                }
                
            }
            else
            {
                foreach (GameObject item in ObjectsToEnable_02)
                {
                    item.SetActive(false);
                }
            }
        }
        else
        {
            foreach (GameObject item in ObjectsToEnable_02)
            {
                item.SetActive(false);
            }
        }

        if (PlayerPrefs.HasKey("PlayChallengeMode"))
        {
            foreach (GameObject item in ObjectsToEnable_03)
            {
                item.SetActive(true);
            }

            // Opens panel 1, disables the mission button and tints its background with
            // DisbaleColor.
            MenuManager.Instance.EnablePanel(1);

            MissionButton.interactable = false;
            BgImage.color = DisbaleColor;

            foreach (GameObject item in Generic_Missions_05)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject item in ObjectsToEnable_03)
            {
                item.SetActive(false);
            }

            MissionButton.interactable = true;
            BgImage.color = Color.white;
        }

        if (PlayerPrefs.HasKey("BuySniper"))
        {
            foreach (GameObject item in ObjectsToEnable_04)
            {
                item.SetActive(true);
            }

            MenuManager.Instance.EnablePanel(7);

            // Every gun button is disabled, then Guns[3] alone is re-enabled and clicked, leaving
            // it the only pressable gun.
            foreach (Button item in Guns)
            {
                item.interactable = false;
            }
            Guns[3].interactable = true;
            Guns[3].onClick.Invoke();
            WeaponModels.SetActive(true);
        }
        else
        {
            foreach (GameObject item in ObjectsToEnable_04)
            {
                item.SetActive(false);
            }
        }

        if (PlayerPrefs.HasKey("ShowGeneric"))
        {
            MenuManager.Instance.EnablePanel(2);
            MenuManager.Instance.SetManualActivePanel(2);
            foreach (GameObject item in Generic_Missions_05)
            {
                item.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject item in Generic_Missions_05)
            {
                item.SetActive(false);
            }
        }
    }

    /// <summary>
    /// "SecondTimeDone" is set before the re-check, so the second group hides when Show_02 is on
    /// and "FirstTimeDone" exists.
    /// </summary>
    public void GunBought()
    {
        PlayerPrefs.SetInt("SecondTimeDone", 1);
        CheckStatus();
    }
}
