/*
 * A pickup that BeginFly tosses upward from a point. When it touches the object named HeroCheck
 * while the hero is ready and alive, it passes on its weapon type and removes itself.
 */
using UnityEngine;

public class PowerSupportUpScript : MonoBehaviour
{
    public HeroBulletType bulletType;

    // Pops out of pos and falls to the ground.
    public void BeginFly(Vector3 pos)
    {
        transform.position = pos;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 4f);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;

        if (coll.gameObject.name == "HeroCheck")
        {
            coll.gameObject.GetComponent<HeroCheckScript>().SetBulletType(bulletType);
            Destroy(this.gameObject);
        }
    }
}
