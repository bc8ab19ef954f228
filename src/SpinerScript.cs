/*
 * Runs a turret enemy that, once isActive is set from outside, fires at the hero in one of eight
 * 45-degree directions. Each direction has its own animation, muzzle offset and bullet velocity.
 * Without isHide it fires bursts from FixedUpdate and removes itself once it falls behind the
 * camera. With isHide it toggles between a hidden and a shown position on an endless ChangeState
 * coroutine and fires once after each show. A hero bullet scores and starts a short death
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System;

public class SpinerScript : MonoBehaviour
{
    public bool isHide = false;
	public bool canRotate = false;

    private float timeShotDelay = 0.5f;
    public float timeResetShot = 2f;
    public int numberBullet = 3;
    private int numberBulletCount = 0;

    private bool isDie = false;
    public Vector3 positionHide;
    public Vector3 positionShow;

    /// <summary>
    /// Starts true, so a hiding spinner begins hidden, ignores contacts and lets hero bullets
    /// through; ChangeState flips it.
    /// </summary>
    [NonSerialized]
    public bool isMoveHide = true;
    [NonSerialized]
    public bool isActive;

    public Transform heroTransform;

    private Animator animator;

    private float timeCountShot = 0;

    private Vector2[] gunPositions;
    private GameObject gunPositionGO;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();

        if (isHide)
        {
            animator.SetTrigger("hide");
            transform.position = positionHide;
            StartCoroutine(ChangeState(3));
        }
            

        gunPositions = new Vector2[5];
        gunPositions[0] = new Vector2(0.065f, 0.672f);
        gunPositions[1] = new Vector2(-0.396f, 0.573f);
        gunPositions[2] = new Vector2(-0.573f, 0.179f);
        gunPositions[3] = new Vector2(-0.419f, -0.313f);
        gunPositions[4] = new Vector2(-0.063f, -0.507f);

        // An empty child moved to a muzzle offset before each shot, so its world position follows
        // the spinner's position and facing.
        gunPositionGO = new GameObject();
        gunPositionGO.transform.parent = transform;
    }

	void FixedUpdate ()
    {
        if (!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;
        
        if(isDie)
            return;

        if (!isActive)
            return;

        // In hide mode it only snaps to the hidden or shown spot, keeping its own z; shots then
        // come from HideFire instead.
        if(isHide)
        {
            Vector3 pos = transform.position;
            if(isMoveHide)
                pos = positionHide;
            else
                pos = positionShow;
            pos.z = transform.position.z;
            transform.position = pos;

            return;
        }

        // The timer resets after each shot, so with the defaults (0.5 s, 3 bullets, 2 s reset)
        // shots come at 0.5, 1.0 and 1.5 s. The timer then runs past 2 s and resets both counters,
        // and the next burst starts 0.5 s later.
        timeCountShot += Time.deltaTime;
        if(timeCountShot >= timeShotDelay && numberBulletCount < numberBullet)
        {
            numberBulletCount++;
            timeCountShot = 0;

            Vector3 direction = heroTransform.position - transform.position;
            // Adding 180 puts the angle in (0, 360]: a hero straight left gives 360, right 180,
            // below 90, above 270.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180f;

            int index = IndexAngle(angle);
            Animation(index);
        }

        if(timeCountShot > timeResetShot)
        {
            numberBulletCount = 0;
            timeCountShot = 0;
        }

        float posX = transform.position.x;
        if(posX < Camera.main.transform.position.x - Common.ScreenSize.x - 2)
            Destroy(gameObject);
	}

    /// <summary>
    /// Eight sectors of 45 degrees, centered on multiples of 45; angles near 0/360 and exactly on a
    /// border fall through to 0. Example: 180 lies in (157.5, 202.5) and gives 4, while 360 gives
    /// 0.
    /// </summary>
    int IndexAngle(float angle)
    {
        int number = 8;
        float space = 360/number;

        for (int i = 1; i < number; i ++ )
        {
            if(angle > (i*space-space/2) && angle < (i*space+space/2))
                return i;
        }
        return 0;
    }

    /// <summary>
    /// Indices 1 and 3 share a trigger, as do 5 and 7, and 0 and 4; Fire's localScale flip supplies
    /// the left/right mirror.
    /// </summary>
    void Animation(int index)
    {
        string animationName = string.Empty;
        if(index == 0)
            animationName = "normal";
        if (index == 1)
            animationName = "down_2";
        if (index == 2)
            animationName = "down_1";
        if (index == 3)
            animationName = "down_2";
        if (index == 4)
            animationName = "normal";
        if (index == 5)
            animationName = "up_2";
        if (index == 6)
            animationName = "up_1";
        if (index == 7)
            animationName = "up_2";
        

        float angle = index*45f;
        animator.SetTrigger(animationName);
        Fire(angle);
    }

    void Fire(float angle)
    {
        float scaleX = transform.position.x > heroTransform.position.x ? 1 : -1;
        transform.localScale = new Vector3(scaleX, 1, 1);

        // A shot at 270 (hero above) uses the top offset 0 and one at 90 (below) the bottom offset
        // 4; diagonals use 3 or 1, and horizontal shots the middle offset 2.
        int index = 2;
        if(angle == 90)
            index = 4;
        if (angle == 270)
            index = 0;
        if(angle == 45 || angle == 135)
            index = 3;
        if(angle == 225 || angle == 315)
            index = 1;

        gunPositionGO.transform.localPosition = gunPositions[index];

        GameObject bulletClone = Resources.Load<GameObject>("Prefab/EnemyBulletN");

        Vector2 speed = new Vector2(-3, 0);
        BeginBullet(bulletClone, Common.RotateDegrees(speed, angle));
    }

    void BeginBullet(GameObject bulletClone, Vector2 speed)
    {
        GameObject bullet = Instantiate(bulletClone);

        Vector3 position = gunPositionGO.transform.position;
        position.z = -3.5f;
        bullet.transform.position = position;

        EnemyBulletScript script = bullet.GetComponent<EnemyBulletScript>();
        // A prefab without EnemyBulletScript is treated as a group: every child is started with
        // the same speed through HeroBulletScript.
        if (script)
            script.StartFly(speed);
        else
            for (int i = 0; i < bullet.transform.childCount; i++)
                bullet.transform.GetChild(i).GetComponent<HeroBulletScript>().StartFly(speed);
    }

    IEnumerator ChangeState(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The flag flips even while inactive, keeping the cycle going, but animation and firing
        // happen only while isActive. When active, the hidden phase lasts 2 s and the shown phase
        // 3 s, with a shot 0.4 s after showing.
        isMoveHide = !isMoveHide;
        float nextDelay = 3;
        if(isActive)
        {
            if(isMoveHide)
            {
                animator.SetTrigger("hide");
                nextDelay = 2f;
            }
            else
            {
                animator.SetTrigger("show");
                StartCoroutine(HideFire(0.4f));
            }
        }
        
        StartCoroutine(ChangeState(nextDelay));
    }

    IEnumerator HideFire(float delay)
    {
        yield return new WaitForSeconds(delay);

        // With canRotate it aims in eight directions; otherwise it fires horizontally toward the
        // hero's side, 0 for left and 180 for right.
        if (canRotate)
        {
            Vector3 direction = heroTransform.position - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180f;

            int index = IndexAngle(angle);
            Animation(index);
        }
        else
        {
			float angle = heroTransform.position.x < transform.position.x ? 0 : 180;
			Fire(angle);
        }
    }

    IEnumerator Die(float delay)
    {
        isDie = true;

        // Pops the body upward with a sideways push by facing; isDie stops FixedUpdate, and
        // removing the BoxCollider2D ends further trigger contacts.
        Vector2 velocity = new Vector2(transform.localScale.x > 0 ? 1 : -1, 4f);
        GetComponent<Rigidbody2D>().velocity = velocity;
        Destroy(GetComponent<BoxCollider2D>());

        yield return new WaitForSeconds(delay);

        GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/Explosive"));
        go.transform.position = transform.position;
        Destroy(gameObject);
    }

    public void Die()
    {
        StartCoroutine(Die(0.2f));
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // While hidden in hide mode it ignores every contact, including hero bullets.
        if(isHide && isMoveHide)
            return;
        
        if (coll.gameObject.tag == "HeroBullet")
        {
            HeroInfo.Score += 500;
            StartCoroutine(Die(0.2f));
        }

        if (!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;

        if (coll.gameObject.name == "HeroCheck")
        {
            coll.gameObject.GetComponent<HeroCheckScript>().Die();
        }
    }
}
