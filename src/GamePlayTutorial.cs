/*
 * Runs a two-step tutorial of dark overlay panels and arrows, and remembers in PlayerPrefs which
 * steps were tapped so that Start hides finished steps on later loads. CheckButton records a step
 * on its first tap and hides that step's overlays at once.
 */
using UnityEngine;

public class GamePlayTutorial : MonoBehaviour
{ 
    public GameObject[] BlackPanels;
    public GameObject[] Arrows;
    void Start()
    {
        CheckPlayerPref();
    }
    public void CheckPlayerPref()
    {
        // Each step tapped in an earlier session stays hidden: the first step's overlays on the
        // "NextLevel1" flag, all overlays and skip buttons on the "NextLevel2" flag.
        if (PlayerPrefs.GetString("NextLevel1") == "Click")
        {
            BlackPanels[0].SetActive(false);
            BlackPanels[1].SetActive(false);
            Arrows[0].SetActive(false);
            Arrows[1].SetActive(false);
        }
        if (PlayerPrefs.GetString("NextLevel2") == "Click")
        {
            foreach (GameObject go in BlackPanels)
                go.SetActive(false);
            foreach (GameObject go in Arrows)
                go.SetActive(false);

            GameManager.instance.SkipLevel[1].SetActive(false);
            GameManager.instance.SkipLevel[2].SetActive(false);
        }

    }
    /// <summary>
    /// Only the names "next1" and "next2" have an effect. Elements 0 and 1 of both arrays belong to
    /// step one and 2 and 3 to step two, so each array needs at least four elements. A flag is
    /// written only when it is absent, so repeat taps do nothing. Tapping "next2" hides only its
    /// own pair now, but the next CheckPlayerPref hides every overlay and the skip buttons.
    /// </summary>
    public void CheckButton(string name)
    {
        if (name == "next1")
        {
            if (!PlayerPrefs.HasKey("NextLevel1"))
            {
                PlayerPrefs.SetString("NextLevel1", "Click");
                BlackPanels[0].SetActive(false);
                BlackPanels[1].SetActive(false);
                Arrows[0].SetActive(false);
                Arrows[1].SetActive(false);
            }
        }
        if (name == "next2")
        {
            if (!PlayerPrefs.HasKey("NextLevel2"))
            {
                PlayerPrefs.SetString("NextLevel2", "Click");
                BlackPanels[2].SetActive(false);
                BlackPanels[3].SetActive(false);
           
                Arrows[2].SetActive(false);
                Arrows[3].SetActive(false);
               
             
            }

        }       
    }    
}
