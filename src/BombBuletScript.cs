/*
 * Bomb projectile. BeginFly gives it a launch velocity and a spin. When it touches an object
 * tagged Ground, or the hero's HeroCheck object while the hero is ready and alive, it spawns an
 * explosion and removes itself; the HeroCheck case also kills the hero.
 */
using UnityEngine;

public class BombBuletScript : MonoBehaviour {
	Rigidbody2D 	rigid2D;


	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Ground") 
		{
			BulletEx();
		}
        // Ground contact is handled above this check, so bombs still explode on the ground while
        // the hero is not ready or dead.
        if(!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;
		if (coll.gameObject.name == "HeroCheck") 
		{
			BulletEx();
			coll.gameObject.GetComponent<HeroCheckScript>().Die(false);


        }
	}
		public void BeginFly(Vector2 speed)
		{
			rigid2D = GetComponent<Rigidbody2D>();
			if(rigid2D)
			{
				rigid2D.velocity = speed;
				rigid2D.AddTorque(200);
			}
		}
	void BulletEx()
	{
		GameObject explosive = Instantiate(Resources.Load<GameObject>("Prefab/Explosive"));
		explosive.transform.position = transform.position;
		Destroy(this.gameObject);
	}
}
