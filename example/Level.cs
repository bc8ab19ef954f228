/*
 * Builds the whole playable scene in one call, with no scene file. Build resets the engine,
 * registers the prefabs, then creates every object and assigns the public fields that scripts read
 * once they run. Each private helper adds one kind of component with fixed settings, so a level
 * object is Make plus calls to Box, Body or a script. Because Build wipes everything first,
 * calling it again starts over instead of adding to the earlier scene.
 */
using System.Collections.Generic;
using UnityEngine;

// The host's part that Unity's scene and prefabs would hold: the assets registered, the level built
// left to right, the scripts' public fields wired as the inspector would. The ground's top is at y = -1.6.
public static class Level
{
    public static void Build()
    {
        Engine.Reset();
        // Prefabs are registered before the level because the gate below loads Prefab/EnemyRun
        // while it is being built; registering afterwards would leave its clone list holding null.
        BuildPrefabs();

        GameObject cameraGO = Make("Main Camera", 0f, 0f);
        Camera camera = cameraGO.AddComponent<Camera>();
        camera.orthographicSize = 2.4f;
        camera.aspect = 5f / 3f;
        CameraScript cameraScript = cameraGO.AddComponent<CameraScript>();
        // Both points have y = 0, so GetPositionY keeps the camera at height 0 all along the
        // level; a point with another y would make it rise or fall between the points.
        cameraScript.listPositions = new List<Vector2> { new Vector2(0f, 0f), new Vector2(60f, 0f) };
        CameraCheckScript cameraCheckScript = cameraGO.AddComponent<CameraCheckScript>();
        // The trigger box matches the camera's view, 2 × 2.4 = 4.8 high and 4.8 × 5/3 = 8 wide, so
        // CameraCheckScript gets OnTriggerEnter2D as objects first overlap the view.
        Box(cameraGO, 8f, 4.8f, true);

        GamePlayControlScript gamePlay = Make("GamePlayControl", 0f, 0f).AddComponent<GamePlayControlScript>();
        gamePlay.gameWinGO = Make("GameWin", 0f, 0f, gamePlay.transform);
        gamePlay.gameWinGO.SetActive(false);
        gamePlay.gameOverGO = Make("GameOver", 0f, 0f, gamePlay.transform);
        gamePlay.gameOverGO.SetActive(false);

        // The hero stands at y = -0.98; with the collider offset and height below, its bottom
        // comes to about -0.98 - 0.164 - 0.460 ≈ -1.60, the ground's top.
        GameObject heroGO = Make("Hero", -2f, -0.98f);
        heroGO.tag = "Player";
        HeroScript hero = heroGO.AddComponent<HeroScript>();
        Body(heroGO, 2.5f);
        PolygonCollider2D heroCollider = heroGO.AddComponent<PolygonCollider2D>();
        heroCollider.offset = new Vector2(0.02256393f, -0.1635336f);
        heroCollider.size = new Vector2(0.460615f, 0.9204433f);
        heroGO.AddComponent<AudioSource>();
        // Make takes world coordinates even for children, so TopBody, BottomBody and Imperishable
        // sit exactly on the hero and the gun 0.477 to its right.
        GameObject topBody = Make("TopBody", -2f, -0.98f, heroGO.transform);
        topBody.AddComponent<HeroTopBodyScript>().topAnimator = topBody.AddComponent<Animator>();
        topBody.AddComponent<SpriteRenderer>();
        GameObject bottomBody = Make("BottomBody", -2f, -0.98f, heroGO.transform);
        bottomBody.AddComponent<HeroBottomBodyScript>();
        bottomBody.AddComponent<Animator>();
        bottomBody.AddComponent<SpriteRenderer>();
        hero.gunTransform = Make("Gun", -1.523f, -0.98f, heroGO.transform).transform;
        hero.imperishableGO = Make("Imperishable", -2f, -0.98f, heroGO.transform);
        hero.cameraCheckScript = cameraCheckScript;
        cameraScript.heroTransform = heroGO.transform;

        // Keep this name: PowerSupportUpScript hands over its weapon only to a collider on an
        // object named HeroCheck. This is a separate top-level object, and its trigger box copies
        // the hero collider's size and offset.
        GameObject heroCheckGO = Make("HeroCheck", -2f, -0.98f);
        HeroCheckScript heroCheck = heroCheckGO.AddComponent<HeroCheckScript>();
        heroCheck.heroTransform = heroGO.transform;
        BoxCollider2D heroCheckBox = Box(heroCheckGO, 0.460615f, 0.9204433f, true);
        heroCheckBox.offset = heroCollider.offset;
        hero.heroCheckGO = heroCheckGO;

        GameObject runnerGroup = Make("RunnerGroup", 0f, 0f);
        runnerGroup.AddComponent<RunnerGroupScript>().heroTransform = heroGO.transform;

        Ground("Ground", -5f, 14f, "Ground");
        // A solid box 0.2 high without a Rigidbody2D, so falling bodies land on its top at y =
        // -0.6, while bodies rising from below pass through it.
        GameObject platform = Make("GroundMoveDown", 3.5f, -0.7f, null, "GroundMoveDown");
        Box(platform, 3f, 0.2f, false);

        PowerUpBox(7f, HeroBulletType.M);

        Enemy("Soldier", 10f, NonMoveScript.NonMoveType.Solider, 1);

        PowerUpFlyScript powerUpFly = Make("PowerUpFlyGroup", 12f, 0.3f).AddComponent<PowerUpFlyScript>();
        powerUpFly.bulletType = HeroBulletType.S;
        powerUpFly.flyTransform = Make("PowerUpFly", 12f, 0.3f, powerUpFly.transform).transform;
        Box(powerUpFly.flyTransform.gameObject, 0.5f, 0.5f, true);

        // Trigger markers such as Jump, RemoveWater, Down and ShowGameFinish carry no script; only
        // their name or tag and their place mark them.
        Box(Make("Jump", 13.6f, -1.1f, null, "Jump"), 0.2f, 1f, true);
        // The water section spans x 14 to 18, between the two grounds; its Water child is handed
        // to HeroCheckScript.
        GameObject water = Ground("WaterGround", 14f, 18f, "WaterGround");
        heroCheck.waterGO = Make("Water", 16f, -1.7f, water.transform);
        Ground("Ground", 18f, 30f, "Ground");

        Spiner(heroGO.transform, 20f, false);
        Spiner(heroGO.transform, 22f, true);

        Box(Make("RemoveWater", 21f, -1.1f), 0.2f, 2f, true);

        GameObject tankGO = Make("Tank", 24f, -1.1f, null, "Enemy");
        TankScript tank = tankGO.AddComponent<TankScript>();
        tankGO.AddComponent<Animator>();
        tankGO.AddComponent<ControlHeathScript>().heath = 5;
        Box(tankGO, 1f, 1f, true);
        tank.gunGO = Make("TankGun", 23.5f, -0.94f, tankGO.transform);
        tank.gunGO.AddComponent<Animator>();
        tank.gunGO.SetActive(false);

        Enemy("NonMoveTank", 27f, NonMoveScript.NonMoveType.Tank, 3);
        // Down fills the 1-unit gap between the ground ending at x = 30 and the one starting at x
        // = 31, far below their tops at -1.6, so something falling through the gap meets it.
        Box(Make("Down", 30.5f, -2.8f), 1f, 0.5f, true);
        Ground("Ground", 31f, 60f, "Ground");
        PowerUpBox(33f, HeroBulletType.L);

        GameObject target = Make("Target", 36f, -1.1f, null, "Enemy");
        HitScript hitScript = target.AddComponent<HitScript>();
        hitScript.heath = 3;
        hitScript.numberEX = 3;
        target.AddComponent<EnemyScript>().isActive = true;
        target.AddComponent<AudioSource>();
        Box(target, 0.6f, 1f, true);

        PowerUpBox(38f, HeroBulletType.F);

        GameObject gateGO = Make("Gate", 43f, -1.1f);
        GateEnemyScript gate = gateGO.AddComponent<GateEnemyScript>();
        gate.enemyGroup = runnerGroup.transform;
        gate.enemyClones = new GameObject[] { Resources.Load<GameObject>("Prefab/EnemyRun") };
        gate.heroTranform = heroGO.transform;
        Box(gateGO, 0.5f, 1f, true);

        GameObject bossGO = Make("Boss", 46f, 0f);
        BossScript boss = bossGO.AddComponent<BossScript>();
        Box(bossGO, 1f, 2f, true);
        boss.gateSC = gate;
        boss.heroTransform = heroGO.transform;
        boss.listPositions = new List<Vector2> { new Vector2(46f, 0f), new Vector2(45.5f, 0f) };
        boss.listGuns = new List<GameObject>();
        boss.listGunAnimators = new List<Animator>();
        // Four guns are stacked upward in a zigzag: i = 0 to 3 gives (44.8, -1), (45, -0.5),
        // (44.8, 0), (45, 0.5). Each gun's Animator object sits at the same point, so listGuns and
        // listGunAnimators line up by index.
        for (int i = 0; i < 4; i++)
        {
            Vector2 pos = new Vector2(i % 2 == 0 ? 44.8f : 45f, -1f + 0.5f * i);
            GameObject gun = Make("BossGun", pos.x, pos.y, bossGO.transform, "Enemy");
            gun.AddComponent<ControlHeathScript>().heath = 3;
            gun.AddComponent<SpriteRenderer>();
            Box(gun, 0.3f, 0.3f, true);
            boss.listGuns.Add(gun);
            boss.listGunAnimators.Add(Make("BossGunAnimation", pos.x, pos.y, bossGO.transform).AddComponent<Animator>());
        }
        boss.bossHeath = Make("BossHeart", 45.4f, -0.6f, bossGO.transform, "Enemy");
        boss.bossHeath.AddComponent<ControlHeathScript>().heath = 5;
        Box(boss.bossHeath, 0.4f, 0.4f, true);

        Box(Make("ShowGameFinish", 50f, -1.1f), 0.2f, 2f, true);
    }

    static void BuildPrefabs()
    {
        // Registering a GameObject takes it and its children out of the scene, so these templates
        // never receive Start or Update themselves.
        Resources.Register("Prefab/Explosive", Effect("Explosive", 0.5f));
        Resources.Register("Prefab/BulletExplosive", Effect("BulletExplosive", 0.2f));
        Resources.Register("Prefab/WaterAnimation", Effect("WaterAnimation", 0.5f));
        Resources.Register("Prefab/HeroBulletN", Bullet("HeroBulletN"));
        Resources.Register("Prefab/HeroBulletM", Bullet("HeroBulletM"));
        GameObject bulletF = Bullet("HeroBulletF");
        bulletF.AddComponent<HeroBulletFScript>();
        Resources.Register("Prefab/HeroBulletF", bulletF);
        GameObject bulletL = Make("HeroBulletLGroup", 0f, 0f);
        // The L shot is one prefab of three bullets at local x -0.2, 0 and 0.2 under a group;
        // registering the group also removes the children, since IsPartOf walks up their parents.
        for (int i = -1; i <= 1; i++)
        {
            Transform bullet = Bullet("HeroBulletL").transform;
            bullet.parent = bulletL.transform;
            bullet.localPosition = new Vector3(0.2f * i, 0f, 0f);
        }
        Resources.Register("Prefab/HeroBulletLGroup", bulletL);

        GameObject enemyBullet = Make("EnemyBulletN", 0f, 0f);
        enemyBullet.AddComponent<EnemyBulletScript>();
        Body(enemyBullet, 0f);
        Box(enemyBullet, 0.1f, 0.1f, true);
        Resources.Register("Prefab/EnemyBulletN", enemyBullet);

        GameObject enemyRun = Make("EnemyRun", 0f, 0f, null, "Enemy");
        enemyRun.AddComponent<RunScript>();
        // EnemyRun falls at gravity scale 2.5 and has a solid box, so it lands on ground tops.
        Body(enemyRun, 2.5f);
        Box(enemyRun, 0.4f, 1f, false);
        enemyRun.AddComponent<Animator>();
        enemyRun.AddComponent<SpriteRenderer>();
        Resources.Register("Prefab/EnemyRun", enemyRun);

        GameObject powerUp = Make("PowerUp", 0f, 0f);
        powerUp.AddComponent<PowerSupportUpScript>();
        // With gravity scale 1, BeginFly's upward 4 units/s carries it about 4² / (2 × 9.81) ≈
        // 0.82 above its start before it falls and lands on solid ground.
        Body(powerUp, 1f);
        Box(powerUp, 0.4f, 0.4f, false);
        Resources.Register("Prefab/PowerUp", powerUp);

        Resources.Register("Image/Plane/plane_gun_2", new Sprite());
        foreach (string sound in new string[] { "Jump", "GunN", "GunM", "GunS", "GunL", "GunF", "PowerUp", "Die" })
            Resources.Register("Sound/" + sound, new AudioClip());
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        // The tag defaults to "Untagged" and z to 0; x and y are world coordinates even when a
        // parent is given.
        go.tag = tag;
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool isTrigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    static Rigidbody2D Body(GameObject go, float gravityScale)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        return body;
    }

    // A block of ground from left to right whose top is at y = -1.6.
    static GameObject Ground(string name, float left, float right, string tag)
    {
        // The centre x is the midpoint and the box is 1 high around y = -2.1, so Ground(-5, 14)
        // spans x -5 to 14 (width 19, centre 4.5) and y -2.6 to -1.6.
        GameObject ground = Make(name, (left + right) / 2f, -2.1f, null, tag);
        Box(ground, right - left, 1f, false);
        return ground;
    }

    static GameObject Effect(string name, float timeDelay)
    {
        GameObject effect = Make(name, 0f, 0f);
        effect.AddComponent<DelayDestroyScript>().timeDelay = timeDelay;
        return effect;
    }

    static GameObject Bullet(string name)
    {
        GameObject bullet = Make(name, 0f, 0f, null, "HeroBullet");
        bullet.AddComponent<HeroBulletScript>();
        // Gravity scale 0 keeps bullets on a straight line at whatever velocity they are given.
        Body(bullet, 0f);
        Box(bullet, 0.1f, 0.1f, true);
        return bullet;
    }

    static void PowerUpBox(float x, HeroBulletType bulletType)
    {
        GameObject powerUp = Make("PowerUp", x, -1.1f);
        powerUp.AddComponent<PowerUpScript>().bulletType = bulletType;
        Box(powerUp, 0.6f, 0.6f, true);
    }

    static void Spiner(Transform heroTransform, float x, bool isHide)
    {
        GameObject spinerGO = Make("Spiner", x, -1.1f, null, "Enemy");
        SpinerScript spiner = spinerGO.AddComponent<SpinerScript>();
        spiner.heroTransform = heroTransform;
        spiner.isHide = isHide;
        spiner.canRotate = true;
        // positionShow is the spawn point at y = -1.1 and positionHide lies 0.8 lower at y = -1.9,
        // at the same x.
        spiner.positionShow = spinerGO.transform.position;
        spiner.positionHide = new Vector3(x, -1.9f, 0f);
        spinerGO.AddComponent<Animator>();
        // Kinematic, so gravity never acts on it and the one-way landing is skipped; it moves only
        // by its own velocity.
        Body(spinerGO, 1f).isKinematic = true;
        Box(spinerGO, 0.6f, 1f, true);
    }

    static void Enemy(string name, float x, NonMoveScript.NonMoveType type, int heath)
    {
        GameObject enemy = Make(name, x, -1.1f, null, "Enemy");
        enemy.AddComponent<NonMoveScript>().type = type;
        enemy.AddComponent<Animator>();
        enemy.AddComponent<ControlHeathScript>().heath = heath;
        Body(enemy, 1f);
        // Tanks get a 0.8-wide box and soldiers 0.5; at y = -1.1 a box 1 high has its bottom at
        // -1.6, exactly the ground's top.
        Box(enemy, type == NonMoveScript.NonMoveType.Tank ? 0.8f : 0.5f, 1f, false);
    }
}
