// Stand-ins for the first-person player asset's PlayerWeapons and WeaponBehavior: only the members
// the game calls (the weapon shown and its bullets).
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	public int currentWeapon;
	public GameObject[] weaponOrder;
}

public class WeaponBehavior : MonoBehaviour
{
	public int bulletsLeft;
	public int ammo;
}
