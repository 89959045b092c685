/*
 * Activates WeaponImage[CurrentWeapon] in Awake without deactivating any other image.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponBehaviour : MonoBehaviour {

	[Header("WeaponImage")]
	public GameObject[] WeaponImage;

	[HideInInspector]
	public int CurrentWeapon;

	void Awake()
	{
	
		FirstWeapon();
	
	}

	public void FirstWeapon()
	{
		WeaponImage[CurrentWeapon].SetActive(true);
	}

}
