/*
 * Marks a box in the level with a weapon type.
 */
using UnityEngine;

public class PowerUpScript : MonoBehaviour
{
    public HeroBulletType bulletType;
}
