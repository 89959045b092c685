// Stand-in for the weapons kit behind the "Exective" control scheme: the weapon with its
// crosshair, and the weapon system's list of weapons.
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public static Weapon instance;
    public bool showCrosshair = true;

    void Awake()
    {
        instance = this;
    }
}

public class WeaponSystem : MonoBehaviour
{
    public static WeaponSystem Instance;
    public GameObject[] weapons;

    void Awake()
    {
        Instance = this;
    }
}
