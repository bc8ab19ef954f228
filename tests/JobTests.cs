/*
 * Plays the example level one job per test and checks counts, scores, positions and flags after
 * set numbers of frames. xUnit makes a new instance for each test, so every test starts from a
 * level freshly built by Play. Most tests first step 60 frames so the hero has landed. Input stays
 * as the last Hold set it. CFInput reports a button down only in the frame it changes, so a
 * release goes between holds meant as separate presses. Made counts objects created since the
 * build, and Count counts those that exist now.
 */
using UnityEngine;
using Xunit;

// One test a job of shared/jobs.md, through the example's level.
public class JobTests : Play
{
    [Fact]
    public void StartGameDropsTheHeroSafeForTwoSecondsOntoTheGround()
    {
        // After one frame the hero is still high up and shielded. After 61 frames it is on the
        // ground at -0.98 and still in defense. By 101 frames the safe time has ended.
        Frames(1);
        Assert.Equal(5, HeroInfo.Heath);
        Assert.Equal(0, HeroInfo.Score);
        Assert.True(hero.transform.position.y > 2f);
        Assert.True(hero.imperishableGO.activeSelf);
        Frames(60);
        Assert.True(hero.IsGround);
        Assert.Equal(-0.98f, hero.transform.position.y, 2);
        Assert.True(HeroInfo.IsDefense);
        Frames(40);
        Assert.False(HeroInfo.IsDefense);
        Assert.False(hero.imperishableGO.activeSelf);
    }

    [Fact]
    public void RunMovesTheHeroAndCameraAndKeysAimTheGun()
    {
        Frames(60);
        // Running right for 100 frames reaches x of about 2, and the camera's x matches the hero's
        // to three decimals.
        Hold("right", 100);
        Assert.Equal(2f, hero.transform.position.x, 1);
        Assert.Equal(hero.transform.position.x, Camera.main.transform.position.x, 3);
        // Hold releases any key it does not name, so right is no longer held here and each aim is
        // read on its own.
        Hold("up", 2);
        Assert.Equal(0.693f, hero.gunTransform.localPosition.y, 3);
        Hold("up right", 2);
        Assert.Equal(0.453f, hero.gunTransform.localPosition.x, 3);
        Hold("down", 2);
        // Holding down shrinks the HeroCheck box height to about 0.346.
        Assert.Equal(0.3462992f, GameObject.Find("HeroCheck").GetComponent<BoxCollider2D>().size.y, 3);
    }

    [Fact]
    public void JumpJumpDownAndWater()
    {
        Frames(60);
        Teleport(3.5f);
        // Landing higher than -0.1 shows the jump from x 3.5 ended on ground above the base level
        // of -0.98.
        Hold("jump", 40);
        Assert.True(hero.IsGround);
        Assert.True(hero.transform.position.y > -0.1f);
        // Jump is released first, so the next Hold is a fresh jump press together with down, which
        // drops the hero back to -0.98.
        Hold("down", 2);
        Hold("down jump", 40);
        Assert.True(hero.IsGround);
        Assert.Equal(-0.98f, hero.transform.position.y, 2);

        HeroBottomBodyScript bottomBody = hero.GetComponentInChildren<HeroBottomBodyScript>();
        Teleport(13.5f);
        // Walking right from 13.5 enters the water: one WaterAnimation is made and the bottom body
        // is in water.
        Hold("right", 15);
        Assert.Equal(1, Made("WaterAnimation"));
        Assert.True(bottomBody.isWater);
        Hold("down", 2);
        // In water, down turns the HeroCheck collider off.
        Assert.False(GameObject.Find("HeroCheck").GetComponent<BoxCollider2D>().enabled);
        Teleport(17.6f);
        Hold("right", 10);
        Assert.False(bottomBody.isWater);
    }

    [Fact]
    public void FireShootsEachWeaponAndBulletsGoOffScreenOrExplodeOnGround()
    {
        // Runners are disabled so that their bullets or deaths don't change the counts.
        NoRunners();
        Frames(60);
        Hold("fire", 20);
        // Twenty frames of held fire give one N bullet, which is gone after 100 released frames.
        Assert.Equal(1, Count("HeroBulletN"));
        Hold("", 100);
        Assert.Equal(0, Count("HeroBulletN"));
        hero.BulletType = HeroBulletType.S;
        // The release before each weapon change makes this a new press. Type S is counted as five
        // objects named HeroBulletM.
        Hold("fire", 10);
        Assert.Equal(5, Made("HeroBulletM"));
        Hold("", 30);
        hero.BulletType = HeroBulletType.L;
        Hold("fire", 10);
        Assert.Equal(3, Count("HeroBulletL"));
        Hold("", 30);
        hero.BulletType = HeroBulletType.F;
        Hold("fire", 10);
        Assert.True(Made("HeroBulletF") >= 1);
        Hold("", 30);
        hero.BulletType = HeroBulletType.N;
        // Shots aimed down at the ground make at least one BulletExplosive, and none remain 20
        // frames later.
        Hold("down right fire", 20);
        Assert.True(Made("BulletExplosive") >= 1);
        Hold("", 20);
        Assert.Equal(0, Count("BulletExplosive"));
        Vector2 right = FiredSpeed("up right fire");
        // Left diagonal shots must mirror the right ones in x for both up and down aims.
        Assert.Equal(new Vector2(-right.x, right.y), FiredSpeed("up left fire"));
        right = FiredSpeed("down right fire");
        Assert.Equal(new Vector2(-right.x, right.y), FiredSpeed("down left fire"));
    }

    // The speed of the first shot fired with the keys.
    Vector2 FiredSpeed(string keys)
    {
        // Repeats one-frame holds until a hero bullet exists. The keys are then released for 100
        // frames, long enough in the fire test for shots to leave, so the next call reads its own
        // shot.
        HeroBulletScript[] bullets;
        do
        {
            Hold(keys, 1);
            bullets = Object.FindObjectsOfType<HeroBulletScript>();
        } while (bullets.Length == 0);
        Vector2 speed = bullets[0].GetComponent<Rigidbody2D>().velocity;
        Hold("", 100);
        return speed;
    }

    [Fact]
    public void ShotPowerUpsPopOutAndGiveTheirWeapon()
    {
        Frames(60);
        Teleport(5f);
        GameObject box = GameObject.Find("PowerUp");
        Hold("fire", 20);
        // The destroyed box compares as false through Unity's object bool. Three PowerUp-named
        // objects remain, and walking into one gives M and leaves two.
        Assert.False(box);
        Assert.Equal(3, Count("PowerUp"));
        Hold("right", 60);
        Assert.Equal(HeroBulletType.M, hero.BulletType);
        Assert.Equal(2, Count("PowerUp"));

        Teleport(12f);
        // Shooting up at x 12 removes PowerUpFlyGroup and ends with weapon S.
        Hold("up fire", 60);
        Assert.Null(GameObject.Find("PowerUpFlyGroup"));
        Assert.Equal(HeroBulletType.S, hero.BulletType);
    }

    [Fact]
    public void RunnersComeLandRunAndDieToAShotFor100()
    {
        Frames(60);
        int frames = 0;
        // Waits up to 300 frames for the first runner, then 30 frames for it to land.
        while (Count("EnemyRun") == 0 && frames++ < 300)
            Frames(1);
        RunScript runner = Object.FindObjectsOfType<RunScript>()[0];
        Frames(30);
        Assert.True(runner.isGround);
        float x = runner.transform.position.x;
        Frames(10);
        Assert.NotEqual(x, runner.transform.position.x);
        // One shot kills it for 100 points and destroys it.
        Shoot(runner.transform, 1);
        Frames(20);
        Assert.Equal(100, HeroInfo.Score);
        Assert.False(runner);
    }

    [Fact]
    public void SoldierWokenInViewShootsAndDiesWhenItsHeathRunsOut()
    {
        NoRunners();
        Frames(60);
        Teleport(6f);
        // Crouching for 105 frames gives the soldier time to shoot. Firing for 50 more frames
        // removes it with one Explosive.
        Hold("down", 105);
        Assert.True(Made("EnemyBulletN") >= 1);
        Hold("down fire", 50);
        Assert.Null(GameObject.Find("Soldier"));
        Assert.Equal(1, Made("Explosive"));
    }

    [Fact]
    public void EnemyBulletsKillTheHeroAndExplodeOnGround()
    {
        // 160 frames is past the safe time, so the hit costs a life: 5 to 4.
        Frames(160);
        GameObject bullet = Object.Instantiate(Resources.Load<GameObject>("Prefab/EnemyBulletN"));
        bullet.transform.position = hero.transform.position + new Vector3(1f, 0f, 0f);
        bullet.GetComponent<EnemyBulletScript>().StartFly(new Vector2(-3f, 0f));
        Frames(20);
        Assert.Equal(4, HeroInfo.Heath);
        Assert.Equal(1, Made("BulletExplosive"));

        GameObject bossBullet = new GameObject("BossBullet");
        bossBullet.AddComponent<BossBulletScript>();
        bossBullet.AddComponent<Rigidbody2D>();
        bossBullet.AddComponent<BoxCollider2D>().isTrigger = true;
        // The copy is taken before StartFly, and its BossBulletScript is turned off, so only
        // BombBuletScript moves it.
        GameObject bomb = Object.Instantiate(bossBullet);
        bossBullet.GetComponent<BossBulletScript>().StartFly(new Vector2(0f, -3f));
        bomb.GetComponent<BossBulletScript>().enabled = false;
        bomb.AddComponent<BombBuletScript>().BeginFly(new Vector2(1f, 0f));
        bullet = Object.Instantiate(Resources.Load<GameObject>("Prefab/EnemyBulletN"));
        bullet.GetComponent<EnemyBulletScript>().StartFly(new Vector2(0f, 5f));
        Frames(60);
        // Within 60 frames the three flying objects are destroyed and two Explosive are made
        // between them.
        Assert.Equal(2, Made("Explosive"));
        Assert.False(bossBullet);
        Assert.False(bomb);
        Assert.False(bullet);
    }

    [Fact]
    public void ActiveGateSendsTwoJumpingRunnersUntilTheGameEnds()
    {
        NoRunners();
        Frames(60);
        Teleport(39.5f);
        // With runners disabled, the gate at 39.5 alone makes two EnemyRun, and none more once the
        // game is finished.
        Frames(360);
        Assert.Equal(2, Made("EnemyRun"));
        HeroInfo.IsGameFinish = true;
        Frames(360);
        Assert.Equal(2, Made("EnemyRun"));
    }

    [Fact]
    public void BossFightGunsThenHeartGiveTheWin()
    {
        Frames(60);
        Teleport(41.7f);
        // The teleport alone sets the boss flag. Within 380 frames the boss has made 8 enemy
        // bullets.
        Assert.True(Common.IsBoss);
        Frames(380);
        Assert.Equal(8, Made("EnemyBulletN"));
        BossScript boss = Object.FindObjectsOfType<BossScript>()[0];
        int score = HeroInfo.Score;
        // Iterates a copy, so the loop does not rely on listGuns staying unchanged while guns are
        // shot. Three shots per gun total 12000, and five on the heart add 20000.
        foreach (GameObject gun in boss.listGuns.ToArray())
            Shoot(gun.transform, 3);
        Assert.Equal(score + 12000, HeroInfo.Score);
        Assert.True(boss.bossHeath.activeSelf);
        Shoot(boss.bossHeath.transform, 5);
        Assert.Equal(score + 32000, HeroInfo.Score);
        Frames(300);
        Assert.False(boss);
        Assert.True(GamePlayControlScript.Instance.gameWinGO.activeSelf);
    }

    [Fact]
    public void DeathCostsALifeRebornNearTheLeftWithWeaponNAndTheLastEndsTheGame()
    {
        // Past the safe time, Die costs a life. After 150 frames the hero stands 3 left of the
        // camera's x with weapon N, shielded and grounded.
        Frames(160);
        hero.BulletType = HeroBulletType.M;
        hero.Die();
        Assert.Equal(4, HeroInfo.Heath);
        Frames(150);
        Assert.Equal(Camera.main.transform.position.x - 3f, hero.transform.position.x, 2);
        Assert.Equal(HeroBulletType.N, hero.BulletType);
        Assert.True(HeroInfo.IsDefense && hero.IsGround);
        Teleport(30.5f);
        // Standing at 30.5 for 100 frames costs one more life without Die being called.
        Frames(100);
        Assert.Equal(3, HeroInfo.Heath);
        for (int i = 0; i < 3; i++)
        {
            // Forced, since the reborn hero is shielded and Die alone would do nothing. Three
            // deaths take heath from 3 to 0 and show game over.
            hero.Die(true);
            Frames(150);
        }
        Assert.Equal(0, HeroInfo.Heath);
        Assert.True(GamePlayControlScript.Instance.gameOverGO.activeSelf);
    }

    [Fact]
    public void HeroCheckRemovesTheWaterAndShowsTheWinAtTheEnd()
    {
        Frames(60);
        Teleport(21f);
        Assert.Null(GameObject.Find("Water"));
        Assert.False(GamePlayControlScript.Instance.gameWinGO.activeSelf);
        Teleport(50f);
        Assert.True(GamePlayControlScript.Instance.gameWinGO.activeSelf);
    }

    [Fact]
    public void TargetCountsShotsThenExplodesAndLosesItsCollider()
    {
        Frames(60);
        Teleport(34f);
        GameObject target = GameObject.Find("Target");
        // Two shots play its sound and keep the collider. The third removes the collider after 20
        // frames, making Explosive number 3.
        Shoot(target.transform, 2);
        Assert.True(target.GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(target.GetComponent<BoxCollider2D>());
        Shoot(target.transform, 1);
        Frames(20);
        Assert.Null(target.GetComponent<BoxCollider2D>());
        Assert.Equal(3, Made("Explosive"));
    }
}
