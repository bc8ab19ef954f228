/*
 * Holds a weapon type and reports its flying child's position.
 */
using UnityEngine;

public class PowerUpFlyScript : MonoBehaviour
{
    public HeroBulletType bulletType;
    public Transform flyTransform;

    public Vector3 Position()
    {
        return flyTransform.position;
    }
}
