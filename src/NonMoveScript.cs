/*
 * Stationary shooter, either a soldier or a tank. Once activated and while the hero is ready and
 * alive, it fires a leftward bullet every two seconds. It destroys itself after falling behind the
 * screen. Its health component calls AnimationDie, which plays the death animation, knocks it
 * upward and replaces it with an explosion.
 */
using UnityEngine;
using System.Collections;

public class NonMoveScript : MonoBehaviour {
	public enum NonMoveType
	{
		Solider,
		Tank
	}
	/// <summary>
	/// Not saved with the object, so every instance starts inactive and alive.
	/// </summary>
	[System.NonSerialized]
	public bool 	isActive;
	[System.NonSerialized]
	public bool 	isDie;
	Animator 		animtor;
	float			timeCountShot;
    public NonMoveType type;
    float timeShotDelay = 2;
	// Use this for initialization
	void Start ()
    {
		animtor = GetComponent<Animator>();
		// Registers this component's death handler as the health component's callback.
		GetComponent<ControlHeathScript>().heathControl = AnimationDie;
    }

	// Update is called once per frame
	void Update ()
    {
        if(!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;

		if(isDie)
			return;
		if(!isActive)
			return;
        timeCountShot += Time.deltaTime;
		if(timeCountShot >= timeShotDelay)
		{
			timeCountShot = 0;
			Shot();
		}
        // Removed once more than two units behind the left screen edge.
        if(transform.position.x < Camera.main.transform.position.x - Common.ScreenSize.x - 2)
        {
            Destroy(this.gameObject);
        }
    }
	public void Active()
	{
		isActive = true;
		// Only the tank plays a show animation when activated.
		if(type == NonMoveType.Tank)
			animtor.SetTrigger("show");
	}
	void Shot()
	{
		animtor.SetTrigger("shot");
		GameObject bulletClone = Resources.Load<GameObject>("Prefab/EnemyBulletN");
		Vector2 speed = new Vector2(-3, 0);
		BeginBullet(bulletClone, speed);
	}
	void BeginBullet(GameObject bulletClone, Vector2 speed)
	{
		GameObject bullet = Instantiate(bulletClone);
		// Muzzle offset from the shooter's position, left and slightly up.
		Vector3 pos = new Vector2(-0.523f, 0.16f);
		pos += transform.position;
        pos.z = -3.5f;
        bullet.transform.position = pos;
		EnemyBulletScript ene = bullet.GetComponent<EnemyBulletScript>();
		// A prefab without EnemyBulletScript is treated as a group: each child is expected to
		// carry HeroBulletScript and is launched with the same speed.
		if(ene)
		{
			ene.StartFly(speed);
		}
		else
		{
			for (int i = 0; i < bullet.transform.childCount; i++)
			{
				bullet.transform.GetChild(i).GetComponent<HeroBulletScript>().StartFly(speed);
			}
		}
	}
	void AnimationDie(ControlHeathScript sc)
	{
		isDie = true;
		animtor.SetTrigger("die");
		StartCoroutine(Die(0.2f));
	}

	/// <summary>
	/// The collider is removed right away so the falling body no longer collides, and the explosion
	/// replaces it after the delay.
	/// </summary>
	IEnumerator Die(float delay)
	{
		Vector2 velocity = new Vector2(1, 4);
		GetComponent<Rigidbody2D>().velocity = velocity;
		Destroy(GetComponent<BoxCollider2D>());
		yield return new WaitForSeconds(delay);
		GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/Explosive"));
		go.transform.position = transform.position;
		Destroy(this.gameObject);
	}
}
