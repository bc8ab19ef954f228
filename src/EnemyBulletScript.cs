/*
 * Enemy projectile. StartFly sets its velocity. It explodes on Ground, or on the hero's HeroCheck
 * object while the hero is ready and alive, killing the hero in that case. It also removes itself
 * once it leaves a box around the camera.
 */
using UnityEngine;

public class EnemyBulletScript : MonoBehaviour {
	Rigidbody2D 	rigid2D;


	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () 
	{
		Vector2  	screenSize = Common.ScreenSize;
		Vector2		bulletPosition = transform.position;
		Vector2		cameraPosition = Camera.main.transform.position;
		// The box reaches ScreenSize on each side of the camera. Example: camera x 10 and
		// ScreenSize.x 4 keep the bullet only while x is between 6 and 14.
		if(bulletPosition.x < cameraPosition.x - screenSize.x
		   || bulletPosition.x > cameraPosition.x + screenSize.x
		   || bulletPosition.y < cameraPosition.y - screenSize.y
		   || bulletPosition.y > cameraPosition.y + screenSize.y)
		{
			Destroy(this.gameObject);
		}
	}
	public void StartFly(Vector2 speed)
	{
		rigid2D = GetComponent<Rigidbody2D>();
		rigid2D.velocity = speed;
	}
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Ground") 
		{
			BulletEx();
		}
        if(!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;
		if (coll.gameObject.name == "HeroCheck") 
		{
			BulletEx();
            coll.gameObject.GetComponent<HeroCheckScript>().Die(false);
		}
	}
	void BulletEx()
	{
		// Uses the smaller bullet explosion prefab rather than the general one.
		GameObject bulletEx = Instantiate(Resources.Load<GameObject>("Prefab/BulletExplosive"));
		bulletEx.transform.position = transform.position;
		Destroy(this.gameObject);
	}
}
