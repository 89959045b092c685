/*
 * Drives the menu as an index over panel objects. EnablePanel shows only one panel, Back and
 * Escape step the index down and quit at panel 0, and level buttons choose a level and then load
 * its scene. When LockLevel is set, saved "Level" keys decide which level buttons are clickable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
public class MenuManager : MonoBehaviour
{
    public static MenuManager GlobalRefrence;
    public GameObject[] Refrences;
    [Space(5)]
    public int CurrentActivePanel;
    [Space(5)]
    public GameObject Weapons;

    [Header("Levels")]
    [Space(5)]
    public int CurrentSelectedLevel;
    [Space(5)]
    public string[] Objectives;
    [Header("Refrences")]
    [Space(5)]
    public GameObject[] Levels;
    [Space(5)]
    public Sprite[] Guns;
    [Space(5)]
    public Text ObjectiveTarget;
    [Space(5)]
    public Image CurrentGunImg;
    [Space(5)]
    public int LevelRewards;

    [Header("Sounds")]
    public AudioSource ClickSource;
    public AudioClip ClickSound;

    [Header("Debugs")]
    public bool LockLevel;

    public static MenuManager Instance
    {
        get
        {
            if (GlobalRefrence == null)
            {
                GlobalRefrence = FindObjectOfType<MenuManager>();


            }
            return GlobalRefrence;
        }
    }

    private void Awake()
    {
        DOTween.defaultEaseType = Ease.InOutExpo;
        CurrentActivePanel = 0;
        EnablePanel(CurrentActivePanel);
        if (LockLevel)
        {
            LevelStatus();

        }

    }
    private void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding Escape steps back one
        // panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Weapons.SetActive(false);
            Back();
        }
    }
    public void Back()
    {
        // At panel 0 or below the app quits. Otherwise the index drops by one and that panel is
        // shown.
        if (CurrentActivePanel <= 0)
        {
            Application.Quit();
            Debug.Log("Application Quit");
        }
        else
        {
            if (CurrentActivePanel > 0)
            {
                CurrentActivePanel--;
            }
            EnablePanel(CurrentActivePanel);
        }
    }
    /// <summary>
    /// Here and in SetManualActivePanel only the counter changes; the shown panel stays until
    /// EnablePanel is called.
    /// </summary>
    public void PanelIncrement()
    {
        CurrentActivePanel++;

    }
    public void SetManualActivePanel(int index)
    {
        CurrentActivePanel = index;
    }
    public void EnablePanel(int index)
    {
        foreach (GameObject go in Refrences)
        {
            go.SetActive(false);
        }
        Refrences[index].SetActive(true);
    }

    public void LevelStatus()
    {
        // Button i is clickable only when the key "Level" + i exists, for example Levels[2] checks
        // "Level2".
        for (int i = 0; i < Levels.Length; i++)
        {
            if (PlayerPrefs.HasKey("Level" + i))
            {
                Levels[i].GetComponent<Button>().interactable = true;

            }
            else
            {
                Levels[i].GetComponent<Button>().interactable = false;
            }
        }


    }
    public void SetLevelInfo()
    {
        // The clicked button's name must be a plain integer, or int.Parse throws. Panel 3 is shown
        // whatever the counter becomes, so Back later returns to the panel just below the new
        // counter value.
        CurrentSelectedLevel = int.Parse(EventSystem.current.currentSelectedGameObject.name);
        print("Current Selected Level Is : " + CurrentSelectedLevel);
        PanelIncrement();
        EnablePanel(3);
    }
    public void SelectLevel()
    {
        PlayerPrefs.SetInt("level", CurrentSelectedLevel);
        // Levels 3, 4 and 5 share build scene 3. Any other level loads the build index equal to
        // its number, so level 6 loads scene 6. Panel 5 is shown while the asynchronous load runs.
        if (CurrentSelectedLevel==3 || CurrentSelectedLevel == 4 || CurrentSelectedLevel == 5)
        {
            SceneManager.LoadSceneAsync(3);
        }
        else
        {
            SceneManager.LoadSceneAsync(CurrentSelectedLevel);
            
        }
        EnablePanel(5);
    }
}
