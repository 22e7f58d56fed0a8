// Stands in for the player controller asset: only the weapon it holds.
using UnityEngine;

public class HeroCtrl : MonoBehaviour
{
    public enum WeaponState
    {
        None,
        Sword,
        Bow
    }

    public WeaponState weaponState;
}
