/*
 * Moves a projectile that StartFly sets going and removes it once it leaves a box around the main
 * camera. On trigger contact it reacts to the other object's tag or name: it explodes on ground or
 * enemies, damages enemies, and turns power-up carriers into a flying power-up. Any collider with
 * a HitScript also receives Hit(1).
 */
using UnityEngine;

public class HeroBulletScript : MonoBehaviour {

	private Rigidbody2D rigid2D;
    // Use this for initialization
    void Start () {
	}

    void FixedUpdate()
    {
        Vector2 cameraSize = Common.ScreenSize;

        Vector2 pos = transform.position;
        Vector2 poscam = Camera.main.transform.position;

        // The box is centered on the camera, with a half-size on each axis of Common.ScreenSize.
        if(pos.x < poscam.x - cameraSize.x || pos.x > poscam.x + cameraSize.x || pos.y < poscam.y - cameraSize.y || pos.y > poscam.y + cameraSize.y)
            Destroy(gameObject);
    }

	public void StartFly(Vector2 speed)
	{
		// Fetching the body here rather than in Start lets a caller start it right after
		// Instantiate, before Start has run.
		rigid2D = GetComponent<Rigidbody2D> ();
		rigid2D.velocity = speed;
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
        if (coll.gameObject.tag == "Ground")
            BulletEx ();
        
		if (coll.gameObject.tag == "Enemy")
		{
			SpinerScript spinerScript = coll.GetComponent<SpinerScript>();
			// While a spinner's isMoveHide is set, it is passed through entirely, skipping the
			// damage, explosion and HitScript below.
			if (spinerScript && spinerScript.isMoveHide)
				return;
            
			ControlHeathScript controlHeath = coll.GetComponent<ControlHeathScript>();
			if(controlHeath)
				controlHeath.IncNumber(1);
			
			BulletEx ();
		}

		if(coll.gameObject.name == "PowerUp")
		{
			AddPowerUpSuport(coll.gameObject.transform.position, coll.GetComponent<PowerUpScript>().bulletType);
			Destroy(coll.gameObject);
		}

		if (coll.gameObject.name == "PowerUpFly" && coll.transform.parent)
		{
			PowerUpFlyScript script = coll.transform.parent.GetComponent<PowerUpFlyScript>();
			AddPowerUpSuport(script.Position(), script.bulletType);
			Destroy(script.gameObject);
		}

		HitScript hitScript = coll.GetComponent<HitScript>();
		if(hitScript)
			hitScript.Hit(1);
	}

	private void AddPowerUpSuport(Vector3 pos, HeroBulletType type)
	{
		GameObject powerUpSupport = Instantiate(Resources.Load<GameObject>("Prefab/PowerUp"));
		PowerSupportUpScript powerSupportUpScript = powerUpSupport.GetComponent<PowerSupportUpScript>();
		powerSupportUpScript.bulletType = type;
		powerSupportUpScript.BeginFly(pos);
	}

	private void BulletEx()
	{
		GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/BulletExplosive"));
		go.transform.position = transform.position;
		// Destroy takes effect at frame end, so the remaining checks in OnTriggerEnter2D still run
		// after an explosion.
		Destroy (gameObject);
	}
}
