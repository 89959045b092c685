/*
 * Drives the material's "_Progress" value as minDissolve / maxDissolve. Once started, a coroutine
 * lowers minDissolve by 5 every half second and restarts itself, so max 100 and min 100 give 1,
 * then 0.95, then 0.9 and onward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DissolveMaterial : MonoBehaviour
{
    public Renderer rend;
    public float maxDissolve;
    public float minDissolve;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<SkinnedMeshRenderer>();
        rend.material.SetFloat("_Progress", minDissolve / maxDissolve);
    }

    public void _dissolveMaterial()
    {
        StartCoroutine(DissolveMat());
    }

    IEnumerator DissolveMat()
    {
        yield return new WaitForSeconds(0.5f);
        minDissolve -= 5;
        rend.material.SetFloat("_Progress", minDissolve / maxDissolve);
        StartCoroutine(DissolveMat());
    }
}
