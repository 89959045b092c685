/*
 * Turns the flame particle object on or off from public calls, acting only while the third entry
 * of WeaponSystem.Instance.weapons tests true.
 */
using UnityEngine;

public class FlamThrower : MonoBehaviour
{
    public GameObject FlamParticle;

    void Start()
    {

    }

    void Update()
    {

    }

    public void FlamOn()
    {
        if (WeaponSystem.Instance.weapons[2])
        {
            FlamParticle.SetActive(true);
        }
    }

    public void FlamOff()
    {
        if (WeaponSystem.Instance.weapons[2])
        {
            FlamParticle.SetActive(false);
        }
    }
}
