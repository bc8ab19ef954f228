/*
 * Controls the player hero: Update reads input each frame to pick an aim direction, a fire state
 * and jumps, and FixedUpdate then applies movement, hitbox shape, animations and shooting. The aim
 * direction is the state that links these steps. It sets walking velocity, the poses on the two
 * body-part scripts, the muzzle offset and the bullet angle. Collisions with tagged ground set the
 * grounded and water flags that FixedUpdate reads, and they also finish the death sequence. Death,
 * respawn and spawn protection run as timed coroutines that flip the shared HeroInfo flags, which
 * Update and FixedUpdate check first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroScript : MonoBehaviour
{
    /// <summary>
    /// Eight aim directions plus Node, which means no stick input. Update writes the value and
    /// every later step reads it.
    /// </summary>
    enum Directory
    {
        Node,
        Up,
        Down,
        Right,
        Left,
        UpRight,
        UpLeft,
        DownRight,
        DownLeft,
    }

    /// <summary>
    /// Set once health reaches zero. After that Die returns early and Reset no longer respawns the
    /// hero.
    /// </summary>
    private bool isGameOver = false;
    /// <summary>
    /// Guards the off-screen check in FixedUpdate so Reset is queued only once per death. Reset
    /// sets it and Die clears it.
    /// </summary>
    private bool isReset = false;
    /// <summary>
    /// True only while the last landing was on a GroundMoveDown surface. It lets Jump with down
    /// held drop through the platform instead of jumping.
    /// </summary>
    private bool canMoveDown = false;
    /// <summary>
    /// True while dropping through a platform. It suppresses the airborne jump pose and the prone
    /// pose until the next landing clears it.
    /// </summary>
    private bool isJumpDown = false;

    /// <summary>
    /// While true, FixedUpdate spawns bullets on a timer and shows shot poses. The UnFire coroutine
    /// clears it.
    /// </summary>
    private bool isFire = false;
    private HeroBulletType bulletType = HeroBulletType.N;
    public Transform gunTransform;

    public GameObject heroCheckGO;
    public CameraCheckScript cameraCheckScript;
    public GameObject imperishableGO;
    public List<GameObject> listBullets;

    private Rigidbody2D rigid2D;
    private PolygonCollider2D polyColl;
    private BoxCollider2D boxColl;
    private Directory directory;
    private HeroTopBodyScript topBodyScript;
    private HeroBottomBodyScript bottomBodyScript;
    /// <summary>
    /// Local muzzle offsets indexed by UpdateGunPosition: 0 up, 1 diagonal up, 2 level, 3 diagonal
    /// down, 4 down.
    /// </summary>
    private Vector2[] gunPositions;
    /// <summary>
    /// Seconds accumulated since the last bullet while firing.
    /// </summary>
    private float timeCountFire = 0;

    void Start()
    {
        listBullets = new List<GameObject>();
        directory = Directory.Node;
        topBodyScript = GetComponentInChildren<HeroTopBodyScript>();
        bottomBodyScript = GetComponentInChildren<HeroBottomBodyScript>();
        rigid2D = GetComponent<Rigidbody2D>();
        polyColl = GetComponent<PolygonCollider2D>();
        boxColl = heroCheckGO.GetComponent<BoxCollider2D>();
        gunPositions = new Vector2[]{
            new Vector2(0f, 0.693f),
            new Vector2(0.453f, 0.423f),
            new Vector2(0.477f, -0.0f),
            new Vector2(0.292f, -0.292f),
            new Vector2(0.791f, -0.39f),
        };
        // Spawning starts protected and airborne: the hero is placed one screen height above the
        // camera and falls in, and defense drops after two seconds.
        HeroInfo.IsDefense = true;
        imperishableGO.SetActive(true);
        Vector3 position = transform.position;
        position.y = Camera.main.transform.position.y + Common.ScreenSize.y;
        transform.position = position;
        // Marks the hero airborne so the first ground contact goes through the landing path in
        // OnCollisionEnter2D.
        isGround = false;
        topBodyScript.Jump();
        StartCoroutine(DisableDefense(2.0f));
    }

    void Update()
    {
        if (HeroInfo.IsDie)
        {
            return;
        }
        if (HeroInfo.IsGameFinish)
        {
            return;
        }

        float horizontal = CFInput.GetAxis("Horizontal");
        float vertica = CFInput.GetAxis("Vertical");
        // Vector2.Angle gives 0 to 180 degrees from +x whatever the vertical sign, so the vertical
        // sign splits up from down below. Example: input (0.1, 1) gives about 84 degrees, inside
        // 65 to 115, so Up; (0.5, 0.5) gives 45, which fits no cone and falls through to UpRight.
        float angle = Vector2.Angle(new Vector2(horizontal, vertica), new Vector2(1f, 0f));
        float thresholdAngle = 25f;

        // Pushing down in water dives: the upper-body sprite and hit-check box are hidden and
        // firing stops. Returning here also skips jump and gun updates, and Node makes Move stop
        // horizontal motion.
        if (bottomBodyScript.isWater && vertica < -0.5f)
        {
            topBodyScript.GetComponent<SpriteRenderer>().enabled = false;
            boxColl.enabled = false;
            directory = Directory.Node;
            isFire = false;
            return;
        }
        else
        {
            // Every other frame restores the box and sprite, so surfacing needs no separate step.
            boxColl.enabled = true;
            topBodyScript.GetComponent<SpriteRenderer>().enabled = true;
        }

        // Dead zone. A centred stick counts as no direction and stops horizontal motion at once.
        if (Mathf.Abs(horizontal) < 0.005 && Mathf.Abs(vertica) <= 0.005)
        {
            directory = Directory.Node;
            UnMove();
        }
        else if (angle < thresholdAngle)
        {
            directory = Directory.Right;
        }
        else if (angle > 180f - thresholdAngle)
        {
            directory = Directory.Left;
        }
        else if (angle > 90f - thresholdAngle && angle < 90f + thresholdAngle)
        {
            if (vertica > 0f)
            {
                directory = Directory.Up;
            }
            else
            {
                directory = Directory.Down;
            }
        }
        else if (horizontal > 0f && vertica > 0f)
        {
            directory = Directory.UpRight;
        }
        else if (horizontal > 0f && vertica < 0f)
        {
            directory = Directory.DownRight;
        }
        else if (horizontal < 0f && vertica > 0f)
        {
            directory = Directory.UpLeft;
        }
        else if (horizontal < 0f && vertica < 0f)
        {
            directory = Directory.DownLeft;
        }
        if (!isFire)
        {
            // Weapon M fires for as long as the button is held. Other weapons fire on a press, and
            // UnFire ends that burst after 0.25 s, so each press gives a short burst.
            if (bulletType == HeroBulletType.M && CFInput.GetButton("Fire"))
            {
                isFire = true;
            }
            else if (bulletType != HeroBulletType.M && CFInput.GetButtonDown("Fire"))
            {
                isFire = true;
                this.StartCoroutine(UnFire(0.25f));
            }
        }
        // Releasing the button queues a stop after 0.5 s, so M keeps firing briefly after release.
        if (isFire && CFInput.GetButtonUp("Fire"))
        {
            StartCoroutine(UnFire(0.5f));
        }
        // Jumping needs ground contact and is blocked in water.
        if ((CFInput.GetButtonDown("Jump")) && !bottomBodyScript.isWater && isGround)
        {
            Jump();
        }
        UpdateGunPosition();
    }

    void FixedUpdate()
    {
        if (HeroInfo.IsGameFinish)
        {
            topBodyScript.Ide();
            bottomBodyScript.Ide();
            return;
        }
        // List.Remove drops only the first entry equal to null, so at most one entry leaves the
        // list per physics step.
        listBullets.Remove(null);

        if (HeroInfo.IsDie)
        {
            // While dead the hero falls freely. Once it drops below the bottom of the view (camera
            // y minus one screen height), it is stopped and a respawn is queued.
            float posY = transform.position.y;
            if (!isReset)
            {
                if (posY < Camera.main.transform.position.y - Common.ScreenSize.y)
                {
                    rigid2D.velocity = new Vector2(0f, 0f);
                    StartCoroutine(Reset(0.5f));
                }
            }
            return;
        }
        Move();

        // Facing follows horizontal velocity. At zero velocity the previous facing is kept, and
        // BeginBullet uses it for the default shot angle.
        if (rigid2D.velocity.x > 0f)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (rigid2D.velocity.x < 0f)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }

        if (isFire)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step the count
            // passes 0.15 on the eighth step, so a bullet spawns every eighth step while firing.
            timeCountFire += Time.deltaTime;
            if (timeCountFire > 0.15f)
            {
                timeCountFire = 0;
                BeginBullet();
            }
        }
        if (isJumpDown)
        {
            topBodyScript.Ide();
            bottomBodyScript.Ide();
        }

        // Airborne: square hitbox and a spinning jump pose, and the grounded pose logic below is
        // skipped.
        if (!isGround)
        {
            Lie(true);
            if (!isJumpDown)
            {
                topBodyScript.Jump();
                topBodyScript.Rotate();
            }
            return;
        }
        // Standing hitbox by default; the Down block below may replace it with the prone shape in
        // the same step.
        Lie(false);

        // Each block below picks a top-body pose, or a shot pose while firing, plus a leg pose.
        // Only one block runs because directory holds a single value.
        if (directory == Directory.Node)
        {
            if (!isFire)
            {
                topBodyScript.Ide();
            }
            else
            {
                if (isGround)
                {
                    Fire();
                }
            }
            bottomBodyScript.Ide();
        }

        if (directory == Directory.Right)
        {
            if (!isFire)
            {
                topBodyScript.Run();
            }
            else
            {
                if (isGround)
                {
                    Fire();
                }
            }
            bottomBodyScript.Run();
        }
        if (directory == Directory.Left)
        {
            if (!isFire)
            {
                topBodyScript.Run();
            }
            else
            {
                if (isGround)
                {
                    Fire();
                }
            }
            bottomBodyScript.Run();
        }
        // Lying is skipped while dropping through a platform or while standing in water.
        if (!isJumpDown && !bottomBodyScript.isWater && directory == Directory.Down)
        {
            if (!isFire)
            {
                topBodyScript.Lie();
            }
            else
            {
                if (isGround)
                {
                    Fire();
                }
            }
            // Must come after Lie(false) above so the prone box wins for this step.
            Lie(true);
            bottomBodyScript.Lie();
        }
        if (directory == Directory.Up)
        {
            if (!isFire)
            {
                topBodyScript.LookUp1();
            }
            else
            {
                if (isGround)
                {
                    Fire();
                }
            }
            bottomBodyScript.Ide();
        }
        if (directory == Directory.UpRight)
        {
            if (!isFire)
            {
                topBodyScript.LookUp2();
            }
            else
            {
                if (isGround)
                {
                    Fire();
                }
            }
            bottomBodyScript.Run();
        }
        if (directory == Directory.UpLeft)
        {
            if (!isFire)
            {
                topBodyScript.LookUp2();
            }
            else
            {
                if (isGround)
                {
                    Fire();
                }
            }
            bottomBodyScript.Run();
        }
        // Diagonal-down aiming is ignored in water, so no pose is set for it there.
        if (!bottomBodyScript.isWater && directory == Directory.DownRight)
        {
            if (!isFire)
            {
                topBodyScript.LookDown2();
            }
            else
            {
                if (isGround)
                {
                    Fire();
                }
            }
            bottomBodyScript.Run();
        }
        if (!bottomBodyScript.isWater && directory == Directory.DownLeft)
        {
            if (!isFire)
            {
                topBodyScript.LookDown2();
            }
            else
            {
                if (isGround)
                {
                    Fire();
                }
            }
            bottomBodyScript.Run();
        }
    }

    /// <summary>
    /// Reshapes the hit-check box: square when airborne, tall when standing, wide and low when
    /// prone. In water the box is left as OnWaterEnter set it.
    /// </summary>
    private void Lie(bool lie)
    {
        if (!bottomBodyScript.isWater)
        {
            if (!isGround)
            {
                boxColl.offset = new Vector2(0.02256393f, -0.1f);
                boxColl.size = new Vector2(0.460615f, 0.460615f);
            }
            else if (lie == false)
            {
                boxColl.offset = new Vector2(0.02256393f, -0.1635336f);
                boxColl.size = new Vector2(0.460615f, 0.9204433f);
            }
            else
            {
                boxColl.offset = new Vector2(0.19f, -0.4506056f);
                boxColl.size = new Vector2(0.8114808f, 0.3462992f);
            }
        }
    }

    private void MoveLeft()
    {
        // Sets only the horizontal velocity so gravity and jumps keep the vertical part. The speed
        // is 2 both on the ground and in the air.
        float speed = isGround ? 2.0f : 2.0f;
        rigid2D.velocity = new Vector2(-speed, rigid2D.velocity.y);
    }

    private void MoveRight()
    {
        float speed = isGround ? 2.0f : 2.0f;
        rigid2D.velocity = new Vector2(speed, rigid2D.velocity.y);
    }

    private void UnMove()
    {
        rigid2D.velocity = new Vector2(0, rigid2D.velocity.y);
    }

    float jumpPower = 8f;
    /// <summary>
    /// Holding down on a GroundMoveDown platform drops through it; otherwise vertical velocity
    /// becomes jumpPower. Both paths clear isGround so the next ground contact counts as a landing.
    /// </summary>
    private void Jump()
    {
        if (canMoveDown && directory == Directory.Down)
        {
            topBodyScript.Ide();
            bottomBodyScript.Ide();
            isJumpDown = true;
            canMoveDown = false;
            StartCoroutine(MoveDown());
        }
        else
        {
            isJumpDown = false;
            rigid2D.velocity = new Vector2(rigid2D.velocity.x, jumpPower);
            topBodyScript.Jump();
            // Legs are hidden while airborne and shown again on landing.
            bottomBodyScript.ShowSpriteRenderer(false);
        }
        isGround = false;
    }

    /// <summary>
    /// Drop-through: after 0.04 s the body collider is turned off so the hero falls through, and
    /// ShowPolygonCollider2D turns it back on 0.2 s later.
    /// </summary>
    private IEnumerator MoveDown()
    {
        yield return new WaitForSeconds(0.04f);
        GetComponent<PolygonCollider2D>().enabled = false;
        StartCoroutine(ShowPolygonCollider2D(true));
    }

    private IEnumerator ShowPolygonCollider2D(bool show)
    {
        yield return new WaitForSeconds(0.2f);
        GetComponent<PolygonCollider2D>().enabled = show;
    }

    /// <summary>
    /// True for any left-pointing direction, diagonals included; IsControlMoveRight mirrors it.
    /// </summary>
    private bool IsControlMoveLeft()
    {
        if (directory == Directory.Left)
        {
            return true;
        }
        if (directory == Directory.UpLeft)
        {
            return true;
        }
        if (directory == Directory.DownLeft)
        {
            return true;
        }
        return false;
    }

    private bool IsControlMoveRight()
    {
        if (directory == Directory.Right)
        {
            return true;
        }
        if (directory == Directory.UpRight)
        {
            return true;
        }
        if (directory == Directory.DownRight)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Steering applies only on the ground or while rising. While falling, the horizontal velocity
    /// held at the peak is kept.
    /// </summary>
    private void Move()
    {
        if (isGround || (!isGround && rigid2D.velocity.y > 0))
        {
            if (IsControlMoveRight())
            {
                MoveRight();
            }
            else if (IsControlMoveLeft())
            {
                MoveLeft();
            }
            else
            {
                UnMove();
            }
        }
    }

    private void ComeBack()
    {
        StartCoroutine(Reset(1f));
    }

    /// <summary>
    /// Start sets this to false before the first frame, so the initializer matters only before
    /// Start runs.
    /// </summary>
    bool isGround = true;
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground" || coll.gameObject.tag == "GroundMoveDown" || coll.gameObject.tag == "WaterGround")
        {
            // A contact counts as a landing only when the hero is not moving up, at most 0.001, so
            // rising into a platform from below does not ground it.
            if (rigid2D.velocity.y <= 0.001f)
            {
                // A dead hero that lands is frozen (collider off, kinematic, zero velocity) and
                // respawns after one second.
                if (HeroInfo.IsDie)
                {
                    polyColl.enabled = false;
                    rigid2D.isKinematic = true;
                    rigid2D.velocity = new Vector2(0f, 0f);
                    ComeBack();
                    return;
                }
                else
                {
                    // The first landing after a spawn or respawn grants two more seconds of
                    // defense. IsReadly stops this from repeating on later landings.
                    if (!HeroInfo.IsReadly)
                    {
                        HeroInfo.IsReadly = true;
                        imperishableGO.SetActive(true);
                        StartCoroutine(DisableDefense(2.0f));
                    }
                    isGround = true;
                    isJumpDown = false;
                    // UnRotate zeroes the top body's local position. On water ground, OnWaterEnter
                    // below runs afterwards and lowers it again, so this order matters.
                    topBodyScript.UnRotate();
                    bottomBodyScript.ShowSpriteRenderer(true);
                    canMoveDown = coll.gameObject.tag == "GroundMoveDown";
                    PlaySound("Jump", false);
                }
            }
        }
        if (coll.gameObject.tag == "WaterGround")
        {
            // The splash spawns 0.8 units below the hero, and only when entering water from dry
            // ground.
            if (!bottomBodyScript.isWater)
            {
                GameObject waterAnimationPrefab = Resources.Load<GameObject>("Prefab/WaterAnimation");
                GameObject waterAnimation = Instantiate(waterAnimationPrefab);
                Vector3 position = transform.position;
                position.y -= 0.8f;
                waterAnimation.transform.position = position;
            }
            OnWaterEnter();
            bottomBodyScript.isWater = true;
            bottomBodyScript.Water();
        }
        else
        {
            // Water state is left only on contact with Ground or GroundMoveDown; other collisions
            // keep it.
            if (bottomBodyScript.isWater)
            {
                if (coll.gameObject.tag == "Ground" || coll.gameObject.tag == "GroundMoveDown")
                {
                    OnWaterExit();
                    bottomBodyScript.Ide();
                    bottomBodyScript.isWater = false;
                }
            }
        }
    }

    private void OnWaterEnter()
    {
        // Lowers the hit-check box and both body parts to 0.6 units down. OnWaterExit restores the
        // standing box offset and a local y of 0.
        boxColl.offset = new Vector2(boxColl.offset.x, -0.6f);
        MoveTransition(topBodyScript.gameObject.transform, -0.6f);
        MoveTransition(bottomBodyScript.gameObject.transform, -0.6f);
    }

    private void OnWaterExit()
    {
        boxColl.offset = new Vector2(boxColl.offset.x, -0.1635336f);
        MoveTransition(topBodyScript.gameObject.transform, 0.0f);
        MoveTransition(bottomBodyScript.gameObject.transform, 0.0f);
    }

    /// <summary>
    /// Changes only local y and keeps x and z.
    /// </summary>
    private void MoveTransition(Transform transformMove, float Y)
    {
        Vector3 localPosition = transformMove.localPosition;
        localPosition.y = Y;
        transformMove.localPosition = localPosition;
    }

    private void UpdateGunPosition()
    {
        // Node keeps the default index 2, the level muzzle.
        int target = 2;
        if (directory == Directory.Up)
        {
            target = 0;
        }
        if (directory == Directory.UpRight || directory == Directory.UpLeft)
        {
            target = 1;
        }
        if (directory == Directory.Left || directory == Directory.Right)
        {
            target = 2;
        }
        if (directory == Directory.DownLeft || directory == Directory.DownRight)
        {
            target = 3;
        }
        if (directory == Directory.Down)
        {
            target = 4;
        }
        gunTransform.localPosition = gunPositions[target];
    }

    private void Fire()
    {
        // Node and left/right both use shot_normal. HeroTopBodyScript.Fire ignores the trigger if
        // that shot pose is already playing.
        string target = "shot_normal";
        if (directory == Directory.Up)
        {
            target = "shot_up_1";
        }
        if (directory == Directory.UpRight || directory == Directory.UpLeft)
        {
            target = "shot_up_2";
        }
        if (directory == Directory.Left || directory == Directory.Right)
        {
            target = "shot_normal";
        }
        if (directory == Directory.DownLeft || directory == Directory.DownRight)
        {
            target = "shot_down_2";
        }
        if (directory == Directory.Down)
        {
            target = "shot_lie";
        }
        topBodyScript.Fire(target);
    }

    private void BeginBullet()
    {
        GameObject bullet = null;
        // Base velocity is 5 units along +x, turned by the aim angle. With no direction, the angle
        // follows facing: 0 when scale x is 1, 180 otherwise.
        Vector2 speed = new Vector2(5.0f, 0f);
        float angle = (transform.localScale.x == 1f) ? 0 : 180;

        if (directory == Directory.Up)
        {
            angle = 90;
        }
        else if (directory == Directory.UpRight)
        {
            angle = 30;
        }
        else if (directory == Directory.UpLeft)
        {
            angle = 150;
        }
        else if (directory == Directory.Left)
        {
            angle = 180;
        }
        else if (directory == Directory.Right)
        {
            angle = 0;
        }
        else if (directory == Directory.DownRight)
        {
            angle = -45;
        }
        else if (directory == Directory.DownLeft)
        {
            angle = -135;
        }
        else if (directory == Directory.Down && !isGround)
        {
            angle = -90;
        }

        if (bulletType == HeroBulletType.N)
        {
            PlaySound("GunN", false);
            bullet = Resources.Load<GameObject>("Prefab/HeroBulletN");
            BeginBullet(0f, bullet, Common.RotateDegrees(speed, angle));
        }
        if (bulletType == HeroBulletType.M)
        {
            PlaySound("GunM", false);
            bullet = Resources.Load<GameObject>("Prefab/HeroBulletM");
            BeginBullet(0f, bullet, Common.RotateDegrees(speed, angle));
        }
        if (bulletType == HeroBulletType.S)
        {
            PlaySound("GunS", false);
            bullet = Resources.Load<GameObject>("Prefab/HeroBulletM");
            // Spread of five bullets at angle, ±8 and ±16 degrees. Facing right, that gives 0, -8,
            // 8, -16 and 16.
            BeginBullet(0f, bullet, Common.RotateDegrees(speed, angle));
            BeginBullet(0f, bullet, Common.RotateDegrees(speed, angle - 8));
            BeginBullet(0f, bullet, Common.RotateDegrees(speed, angle + 8));
            BeginBullet(0f, bullet, Common.RotateDegrees(speed, angle - 16));
            BeginBullet(0f, bullet, Common.RotateDegrees(speed, angle + 16));
        }
        if (bulletType == HeroBulletType.L)
        {
            PlaySound("GunL", false);
            bullet = Resources.Load<GameObject>("Prefab/HeroBulletLGroup");
            // The L prefab is a group whose children are launched one by one, and angle is passed
            // on to rotate the group.
            BeginBullet(0f, bullet, Common.RotateDegrees(speed, angle), angle);
        }
        if (bulletType == HeroBulletType.F)
        {
            PlaySound("GunF", false);
            bullet = Resources.Load<GameObject>("Prefab/HeroBulletF");
            BeginBullet(0f, bullet, Common.RotateDegrees(speed, angle));
        }
    }

    private void BeginBullet(float delay, GameObject bulletClone, Vector2 speed, float angle = 0)
    {
        GameObject bulletInsObject = Instantiate(bulletClone);
        listBullets.Add(bulletInsObject);
        // Spawns at the muzzle on the ground and at the body's position in the air, with z forced
        // to -4.
        Vector3 target = gunTransform.position;
        if (!isGround)
        {
            target = transform.position;
        }
        target.z = -4;
        bulletInsObject.transform.position = target;
        HeroBulletScript heroBullet = bulletInsObject.GetComponent<HeroBulletScript>();
        // A prefab with HeroBulletScript on its root flies as one bullet. Otherwise each child of
        // the group must carry the script.
        if (heroBullet)
        {
            heroBullet.StartFly(speed);
        }
        else
        {
            bulletInsObject.transform.localRotation = Quaternion.Euler(new Vector3(1, 1, angle));
            // Reparenting removes a child from the group's child list, so the loop counts down
            // from the last index to keep indices valid.
            for (int i = bulletInsObject.transform.childCount - 1; i >= 0; i--)
            {
                bulletInsObject.transform.GetChild(i).GetComponent<HeroBulletScript>().StartFly(speed);
                bulletInsObject.transform.GetChild(i).parent = bulletInsObject.transform.parent;
            }
        }
    }

    private IEnumerator UnFire(float delay)
    {
        yield return new WaitForSeconds(delay);
        isFire = false;
    }

    public bool IsGround
    {
        get { return isGround; }
    }

    public void Die(bool force = false)
    {
        // Ignored while defended unless forced, and after game over. Each death costs one health;
        // at zero the end screen appears after two seconds and no respawn follows.
        if (HeroInfo.IsDefense && !force)
        {
            return;
        }
        if (this.isGameOver)
        {
            return;
        }
        PlaySound("Die", false);
        HeroInfo.Heath--;
        if (HeroInfo.Heath == 0)
        {
            StartCoroutine(GameOver());
            isGameOver = true;
        }
        isReset = false;
        HeroInfo.IsDie = true;
        topBodyScript.UnRotate();
        topBodyScript.Die();
        isFire = false;
        // Knock-back points away from facing: facing right gives velocity (-3, 5).
        Vector2 speed = new Vector2((transform.localScale.x > 0f) ? -3 : 3, 5);
        rigid2D.velocity = speed;
        bottomBodyScript.ShowSpriteRenderer(false);
    }

    private IEnumerator Reset(float delay)
    {
        // Set before the wait so FixedUpdate does not queue a second Reset during the delay.
        isReset = true;
        yield return new WaitForSeconds(delay);
        if (!isGameOver)
        {
            rigid2D.velocity = new Vector2(0, 0);
            Vector3 position = this.transform.position;
            position.y = Camera.main.transform.position.y + Common.ScreenSize.y;
            // Reappears one screen height above the camera at the x from cameraCheckScript, with
            // the basic weapon and defense on. IsReadly false lets the next landing schedule the
            // end of defense.
            position.x = cameraCheckScript.PositionReborn();
            this.transform.position = position;
            bulletType = HeroBulletType.N;
            isGround = false;
            isJumpDown = false;
            polyColl.enabled = true;
            rigid2D.isKinematic = false;
            topBodyScript.Jump();
            HeroInfo.IsDie = false;
            HeroInfo.IsReadly = false;
            HeroInfo.IsDefense = true;
        }
    }

    private int MaxBulletWithType(HeroBulletType type)
    {
        // Looked up by the enum's integer value, so only values 0 to 4 are covered.
        int[] MaxBullets = new int[]{
            4, 6, 4, 8 ,4
        };
        return MaxBullets[(int)type];
    }

    public HeroBulletType BulletType
    {
        get { return bulletType; }
        // Every assignment plays the power-up sound, but R leaves the current weapon unchanged.
        set
        {
            PlaySound("PowerUp", false);
            if (value != HeroBulletType.R)
            {
                bulletType = value;
            }
        }
    }

    /// <summary>
    /// Current horizontal velocity; its sign is the walking direction.
    /// </summary>
    public float MoveSpeed()
    {
        return rigid2D.velocity.x;
    }

    private IEnumerator DisableDefense(float delay)
    {
        yield return new WaitForSeconds(delay);
        HeroInfo.IsDefense = false;
        imperishableGO.SetActive(false);
    }

    private IEnumerator GameOver()
    {
        yield return new WaitForSeconds(2.0f);
        GamePlayControlScript.Instance.ShowGameEnd(false);
    }

    /// <summary>
    /// Loads the clip from Resources/Sound by name on every call and plays it on the one
    /// AudioSource, so a new sound cuts off the current one.
    /// </summary>
    private void PlaySound(string name, bool loop = false)
    {
        AudioSource audioSource = this.GetComponent<AudioSource>();
        audioSource.clip = Resources.Load<AudioClip>("Sound/" + name);
        audioSource.loop = loop;
        audioSource.Play();
    }

    private void StopSound()
    {
        AudioSource audioSource = this.GetComponent<AudioSource>();
        audioSource.Pause();
    }
}
