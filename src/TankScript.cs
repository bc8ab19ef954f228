/*
 * Runs a tank enemy that Active() brings up with a show animation. 1.1 seconds later it turns on
 * its gun, and Update then fires a leftward bullet every 3 seconds. Its death comes through the
 * ControlHeathScript callback set in Start, which scores 3000 and plays a spread of timed
 * explosions before removing the tank.
 */
using UnityEngine;
using System.Collections;

public class TankScript : MonoBehaviour
{
    private Animator animator;

    public GameObject gunGO;

    private bool isActive;
    private bool isDie = false;
    private float timeShotDelay = 3;
    private float timeCountShot = 0;

	// Use this for initialization
	void Start ()
    {
        animator = GetComponent<Animator>();
        // Registering TankDie here leaves the health component to decide when the tank dies.
        GetComponent<ControlHeathScript>().heathControl = TankDie;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;
        
        if(isDie)
            return;
        
        if(isActive)
        {
            timeCountShot += Time.deltaTime;
            if(timeCountShot >= timeShotDelay)
            {
                timeCountShot = 0;
                Shot();
            }

			float posX = transform.position.x;
			// The removal behind the camera only runs while the tank is active.
			if(posX < Camera.main.transform.position.x - Common.ScreenSize.x - 2)
				Destroy(gameObject);
        }
	}

    public void Active()
    {
        animator.SetTrigger("show");
        StartCoroutine(ShowDone(1.1f));
    }

    IEnumerator ShowDone(float delay)
    {
        yield return new WaitForSeconds(delay);
        isActive = true;
        gunGO.SetActive(true);
    }

    void Shot()
    {
        gunGO.GetComponent<Animator>().SetTrigger("shot");

        GameObject bulletClone = Resources.Load<GameObject>("Prefab/EnemyBulletN");

        Vector2 speed = new Vector2(-5, 0);
        BeginBullet(bulletClone, speed);
    }

	void BeginBullet(GameObject bulletClone, Vector2 speed)
	{
        GameObject bullet = Instantiate(bulletClone);

		Vector3 position = gunGO.transform.position;
		position.z = -3.5f;
		bullet.transform.position = position;

		EnemyBulletScript script = bullet.GetComponent<EnemyBulletScript>();
		if (script)
			script.StartFly(speed);
        else
            for (int i = 0; i < bullet.transform.childCount; i++)
                bullet.transform.GetChild(i).GetComponent<HeroBulletScript>().StartFly(speed);
	}

    void TankDie(ControlHeathScript sc)
    {
        isDie = true;

        HeroInfo.Score += 3000;

        Vector2 pos = transform.position;
        Vector2 distance = new Vector2(0.3f, 1);
        float delay = 0;

        for (int i = 0; i < 10; i++)
        {
            Vector2 randomAdd = new Vector2(Random.Range(pos.x-distance.x, pos.x+distance.x), Random.Range(pos.y-distance.y, pos.y+distance.y));
            // With int arguments Random.Range excludes the maximum, so scale is 1 or 2. The ten
            // explosions come 0.1 s apart, each within ±0.3 x and ±1 y of the tank.
            StartCoroutine(AddExplosive(delay, randomAdd, Random.Range(1,3)));
            delay += 0.1f;

        }

        // The delay ends near 1.0, so the tank is destroyed at about 0.67 s. Coroutines stop with
        // their object, so only explosions scheduled before then (0 to 0.6 s, the first seven)
        // appear.
        StartCoroutine(TankExplosive(delay*2/3));
    }

    IEnumerator TankExplosive(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }

    IEnumerator AddExplosive(float delay, Vector3 position, float scale = 1)
    {
        yield return new WaitForSeconds(delay);

        position.z = -4.7f;
        GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/Explosive"));
        go.transform.position = position;
        go.transform.localScale = new Vector3(scale, scale, scale);
    }
}
