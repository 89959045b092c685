using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour
{
    public static int coins;    
    Text text;
    private void Start()
    {
        text = GetComponent<Text>();
        // Resets the static counter on each load, so the saved value is overwritten with 0 on the
        // next frame; none of the new level's coins is in "TotalCash" yet.
        coins = 0; 
        GameManager.coinsAdded = 0;
    }
    void Update()
    {
        
        text.text = coins.ToString() ;
        // Writes to PlayerPrefs every frame.
        PlayerPrefs.SetInt("Coins", coins);

    }
}
