/*
 * Boss projectile launched by StartFly with a fixed velocity. On touching Ground, or the hero's
 * HeroCheck object while the hero is ready and alive, it kills the hero in the second case, then
 * places an explosion at its position and destroys itself.
 */
using UnityEngine;

public class BossBulletScript : MonoBehaviour {
    Rigidbody2D rigid2D;
    // Use this for initialization
    void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            Explosive();
        }
        if (!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;
        if (coll.gameObject.name == "HeroCheck")
        {
            coll.gameObject.GetComponent<HeroCheckScript>().Die(false);
            Explosive();
        }
    }

    void Explosive()
    {
        GameObject explosive = Instantiate(Resources.Load<GameObject>("Prefab/Explosive"));
        Vector3 pos = transform.position;
        // Fixed depth for the explosion, independent of the bullet's own z.
        pos.z = -4f;
        explosive.transform.position = pos;
        Destroy(this.gameObject);
           
    }
    public void StartFly(Vector2 speed)
    {
        rigid2D = GetComponent<Rigidbody2D>();
        rigid2D.velocity = speed;
    }


}
