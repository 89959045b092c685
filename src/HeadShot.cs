/*
 * Shows the headshot panel for about one second on each HeadShotPanel call, through a coroutine on
 * the instance that Awake stores in the static field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class HeadShot : MonoBehaviour
{
    public static HeadShot instance;
    [Header("HeadShot Panel")]
    public GameObject headshot;

    private void Awake()
    {
        instance = this;
    }
    public void HeadShotPanel()
    {
        StartCoroutine(HeadShotActive());   
    }
    /// <summary>
    /// Each call runs its own timer, so for two hits 0.5 s apart the first call's timer hides the
    /// panel early.
    /// </summary>
    IEnumerator HeadShotActive()
    {
        
         yield return new WaitForSeconds(0);
        headshot.SetActive(true);
        yield return new WaitForSeconds(1f);
        headshot.SetActive(false);
    }
}
