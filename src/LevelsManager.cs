/*
 * Runs enemy waves. Start enables the first wave object and shows the wave number, and
 * WaveCounter, called from outside, compares a count read from GameManager with the current wave
 * target. When the target is met but the level total is not, WaveGanerator shows alerts, raises
 * the target and enables the next wave object ten seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class LevelsManager : MonoBehaviour
{
    public static LevelsManager GlobalRefrence;

    [Header("EnemyWaves")]
    public GameObject[] EnemyWaves;

    [Space(5)]
    [Header("NumberOfEnemiesInWave")]
    [Space(5)]
    public int ZombieInWave;
    public int ZombieWavesPlus;
    int Zombie;
    int CurrentWave;
    int totalZombie;

    [Space(5)]
    [Header("Total Zombie In Level")]
    [Space(5)]
    public int _TotalZombie;
    


    public static LevelsManager instance
    {
        get
        {
            if (GlobalRefrence == null)
            {
                GlobalRefrence = FindObjectOfType<LevelsManager>();


            }
            return GlobalRefrence;
        }
    }


    private void Start()
    {
        EnemyWaves[CurrentWave].SetActive(true);
        GameManager.instance._WaveCounter.text = (CurrentWave + 1).ToString();
        StartCoroutine(WaveSpawnText());
    }

    public void WaveCounter()
    {
        Zombie = GameManager.instance.x;
        totalZombie = GameManager.instance.x;
        // This matches only on equality with the running target. For example, with ZombieInWave 5
        // and ZombieWavesPlus 3, the first wave ends at a read value of 5 and the second at 8.
        // Reaching _TotalZombie hides the wave UI instead of starting another wave.
        if (Zombie == ZombieInWave)
        {
            if (totalZombie >= _TotalZombie)
            {

                GameManager.instance.WaveImg.SetActive(false);
                GameManager.instance._AlertSign.gameObject.SetActive(false);
                Debug.Log("WaveComplete");
            }
            else
            {
                if (GameManager.isLevel == false)
                {
                    StartCoroutine(WaveGanerator());
                }
                GameManager.instance.WavesSound();

            }
        }
    }


    /// <summary>
    /// Timeline from the start of the coroutine: the alert and sound come at 1 s. The counter and
    /// target advance at 5 s, with the banner shown until 8 s. The next wave object is enabled at
    /// 10 s.
    /// </summary>
    IEnumerator WaveGanerator()
    {
        yield return new WaitForSeconds(1f);
        GameManager.instance._AlertSign.gameObject.SetActive(true);
        GameManager.instance.WavesSound();
        yield return new WaitForSeconds(4);
        CurrentWave++;
        GameManager.instance._WaveCounter.text = (CurrentWave + 1).ToString();
        
        Zombie = 0;
        ZombieInWave += ZombieWavesPlus;
        StartCoroutine(AlertExitTime());
        yield return new WaitForSeconds(5f);
        EnemyWaves[CurrentWave].SetActive(true);


    }
    IEnumerator AlertExitTime()
    {
        yield return new WaitForSeconds(0);
        GameManager.instance.WaveImg.SetActive(true);
        yield return new WaitForSeconds(3);
        GameManager.instance.WaveImg.SetActive(false);
        GameManager.instance._AlertSign.gameObject.SetActive(false);

    }
    IEnumerator WaveSpawnText()
    {
        yield return new WaitForSeconds(1);
        GameManager.instance.WaveImg.SetActive(true);
        yield return new WaitForSeconds(3);
        GameManager.instance.WaveImg.SetActive(false);

    }
}
