/*
 * Boss encounter. Each gun must be destroyed first; when the last gun falls, the boss health
 * object is shown and wired to BossDie. After Active, FixedUpdate fires a staggered volley every
 * timeShotDelay seconds. It also walks the boss through listPositions. At each stop the linked
 * gate is switched on to spawn enemies, and it is switched off again when movement resumes 10 s
 * later. listGuns and listGunAnimators are parallel lists indexed together. A destroyed gun leaves
 * a null slot that every shot path checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossScript : MonoBehaviour {
	/// <summary>
	/// Stays false until Active is called, so the boss neither shoots nor moves before then.
	/// </summary>
	bool isActive;
	public List<GameObject> listGuns;
    public List<Animator> listGunAnimators;
    public List<Vector2> listPositions;
	public GateEnemyScript gateSC;
    public bool isMove;
    public int moveIndex;
    public Transform heroTransform;
    public GameObject bossHeath;
    float timeCountShot;
    bool isDie;

    /// <summary>
    /// Seconds between volleys, counted in FixedUpdate.
    /// </summary>
    float timeShotDelay = 6;
	// Use this for initialization
	void Start () {
        bossHeath.SetActive(false);
        foreach (var item in listGuns)
        {
            item.GetComponent<ControlHeathScript>().heathControl = GunDie;
        }
	}

	void FixedUpdate()
	{
		if(!isActive)
			return;
        if(isDie)
            return;
        // Example with delay 6: after 6 s, guns 0 to 3 start firing at 0, 0.4, 0.8 and 1.2 s. Each
        // gun fires two bullets 0.2 s apart, so the last bullet leaves at 1.4 s.
        timeCountShot += Time.deltaTime;
        if(timeCountShot >= timeShotDelay)
        {
            timeCountShot = 0;
            Shot(0, 0);
            Shot(1, 0.4f);
            Shot(2, 0.8f);
            Shot(3, 1.2f);

        }
        if(isMove)
        {
            Vector2 desPos = listPositions[moveIndex];
            Vector2 pos = transform.position;
            if(pos != desPos)
            {
                // Moves 1 unit per second in x and y only; z is kept from the current position.
                // MoveTowards lands exactly on the target, so the equality test above eventually
                // switches to the arrival branch.
                Vector2 next = Vector2.MoveTowards(pos, desPos, 1*Time.deltaTime);
                Vector3 pos3 = transform.position;
                pos3.x = next.x;
                pos3.y = next.y;
                transform.position = pos3;
            }
            else
            {
                // On arrival, the boss stops, the gate spawns enemies, and the index wraps to 0
                // after the last position. ResetMove restarts travel 10 s later.
                isMove = false;
                gateSC.isActive = true;
                moveIndex++;
                if(moveIndex >= listPositions.Count)
                    moveIndex = 0;
                StartCoroutine(ResetMove(10));
            }
        }
	}

    /// <summary>
    /// Resumes travel and stops the gate. It can still run after death, but FixedUpdate returns
    /// early once isDie is set.
    /// </summary>
    IEnumerator ResetMove(float delay)
    {
        yield return new WaitForSeconds(delay);
        isMove = true;
        gateSC.isActive = false;
    }
    void Shot(int index, float delay)
    {
        if(listGuns[index] != null)
        {
            StartCoroutine(BeginFly(delay, index));
            StartCoroutine(BeginFly(delay+0.2f, index));
        }
    }
	public void Active()
	{
		isActive = true;
        isMove = true;
        gateSC.isActive = false;
    }
    /// <summary>
    /// The gun slot is checked again after the wait because the gun may have been destroyed during
    /// the delay.
    /// </summary>
    IEnumerator BeginFly(float delay, int index)
    {
        yield return new WaitForSeconds(delay);
        if (listGuns[index] != null)
        {
            GameObject gunGo = listGuns[index];
            Animator gunAnim = listGunAnimators[index];
            gunAnim.SetTrigger("shot");
            GameObject bulletClone = Resources.Load<GameObject>("Prefab/EnemyBulletN");
            Vector2 speed = new Vector2(2, 0);
            GameObject bullet = Instantiate(bulletClone);
            Vector3 pos = gunGo.transform.position;
            pos.z = -3.5f;
            bullet.transform.position = pos;
            // The angle points from the gun to the hero in degrees, for example 180 when the hero
            // is directly left. It is passed to Common.RotateDegrees together with the base speed
            // (2, 0).
            Vector3 direction = heroTransform.position - gunGo.transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x)*Mathf.Rad2Deg;
            EnemyBulletScript ene = bullet.GetComponent<EnemyBulletScript>();
            ene.StartFly(Common.RotateDegrees(speed, angle));
            
        }
    }
    /// <summary>
    /// Called through the gun's health callback. It disables the gun's collider, swaps in the
    /// broken sprite and nulls its slot so no further shots fire. It also hides the matching
    /// animator object, adds 3000 points and spawns four explosions within 0.3 units, 0.1 s apart.
    /// </summary>
    void GunDie(ControlHeathScript ct)
    {
        SpriteRenderer sprite = ct.GetComponent<SpriteRenderer>();
        ct.GetComponent<BoxCollider2D>().enabled = false;
        sprite.sprite = Resources.Load<Sprite>("Image/Plane/plane_gun_2");
        for(int i = 0; i < listGuns.Count; i++)
        {
            if (listGuns[i] == ct.gameObject)
            {
                listGuns[i] = null;
                listGunAnimators[i].gameObject.SetActive(false);
                break;
            }
        }
        
        HeroInfo.Score += 3000;
        Vector2 position = ct.transform.position;
        Vector2 distance = new Vector2(0.3f, 0.3f);
        float delay = 0f;
        for (int i = 0; i < 4; i++)
        {
            Vector2 newPos = new Vector2(Random.Range(position.x - distance.x, position.x + distance.x), 
                Random.Range(position.y -distance.y, position.y + distance.y));
            StartCoroutine(AddExplosive(delay, newPos, Random.Range(0.5f, 1.5f)));
            delay += 0.1f;
        }
        // Any remaining gun keeps the boss body hidden and invulnerable.
        foreach (var item in listGuns)
        {
            if(item != null)
                return;
        }
        bossHeath.SetActive(true);
        bossHeath.GetComponent<ControlHeathScript>().heathControl = BossDie;
    }

    IEnumerator AddExplosive(float delay, Vector3 position, float scale = 1)
    {
        yield return new WaitForSeconds(delay);
        position.z = -4.7f;
        GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/Explosive"));
        go.transform.position = position;
        go.transform.localScale = new Vector3(scale, scale, scale);
    }
    /// <summary>
    /// Ends the game. It spawns 40 explosions 0.1 s apart within 2 by 1 units of the boss.
    /// Random.Range(1, 3) is the integer overload, so each scale is 1 or 2. The loop leaves delay
    /// at 4, so the boss object is destroyed at about 2.67 s and the end screen is requested for 5
    /// s.
    /// </summary>
    void BossDie(ControlHeathScript sc)
    {
        HeroInfo.IsGameFinish = true;
        isDie = true;
        HeroInfo.Score += 20000;
        Vector2 position = transform.position;
        Vector2 distance = new Vector2(2, 1);
        float delay = 0f;
        for (int i = 0; i < 40; i++)
        {
            Vector2 newPos = new Vector2(Random.Range(position.x - distance.x, position.x + distance.x), 
                Random.Range(position.y -distance.y, position.y + distance.y));
            StartCoroutine(AddExplosive(delay, newPos, Random.Range(1, 3)));
            delay += 0.1f;
        }
        StartCoroutine(BossExplosive(delay*2f/3f));
        GamePlayControlScript.Instance.ShowGameEnd(delay+1);
    }

    IEnumerator BossExplosive(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(this.gameObject);
    }
}
