// Stand-in for the first-person shooter kit the gameplay scene is built on: the player's health
// and UI objects, its camera control, and a weapon's ammo.
using System;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;
    public float maxHitPoints = 100;
    public GameObject crosshairUiObj;
    public GameObject painFadeObj;

    /// <summary>Raises hitPoints by amount, up to maxHitPoints.</summary>
    public void HealPlayer(float amount, bool quiet)
    {
        hitPoints = Math.Min(maxHitPoints, hitPoints + amount);
    }

    public void HealthIncrease()
    {
        hitPoints = maxHitPoints;
    }
}

public class CameraControl : MonoBehaviour { }

public class WeaponBehavior : MonoBehaviour
{
    public int ammo;
}
