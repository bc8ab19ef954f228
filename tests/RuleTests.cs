/*
 * Checks the single rules and branches behind the jobs, each on the freshly built level from Play,
 * often by setting a field or flag directly instead of playing up to it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Play
{
    [Fact]
    public void HeathControlIsCalledOnceAtHeathAndNotWhenUnset()
    {
        ControlHeathScript heath = new GameObject("Enemy").AddComponent<ControlHeathScript>();
        heath.heath = 2;
        // With heath 2, this first increment runs with no callback set. The next two increments
        // reach and then pass heath, and only one of them calls back.
        heath.IncNumber(1);
        int calls = 0;
        heath.heathControl = sc => calls++;
        heath.IncNumber(1);
        heath.IncNumber(1);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void DieDoesNothingWhileImperishableUnlessForced()
    {
        Frames(60);
        // At frame 60 the hero is still shielded, so only the forced Die costs a life.
        hero.Die();
        Assert.Equal(5, HeroInfo.Heath);
        hero.Die(true);
        Assert.Equal(4, HeroInfo.Heath);
    }

    [Fact]
    public void MFiresWhileHeldAndNOnceAPress()
    {
        NoRunners();
        Frames(60);
        Hold("fire", 60);
        // Held fire gives N one or two shots in 60 frames, but M gives 6 to 8. After release, the
        // first 40 frames let pending shots finish and the next 40 must add none.
        Assert.InRange(Made("HeroBulletN"), 1, 2);
        Hold("", 30);
        hero.BulletType = HeroBulletType.M;
        Hold("fire", 60);
        Assert.InRange(Made("HeroBulletM"), 6, 8);
        Hold("", 40);
        int made = Made("HeroBulletM");
        Hold("", 40);
        Assert.Equal(made, Made("HeroBulletM"));
        hero.BulletType = HeroBulletType.R;
        // Setting R is not taken, and the weapon stays M.
        Assert.Equal(HeroBulletType.M, hero.BulletType);
    }

    [Fact]
    public void CameraNeverScrollsBackAndStopsInTheBossFight()
    {
        NoRunners();
        Frames(60);
        Hold("right", 150);
        // Two released frames let the camera settle before its x is read. Walking left and then
        // the boss flag both leave it there.
        Hold("", 2);
        float x = Camera.main.transform.position.x;
        Assert.True(x > 0.5f);
        Hold("left", 50);
        Assert.Equal(x, Camera.main.transform.position.x);
        Common.IsBoss = true;
        Hold("right", 100);
        Assert.Equal(x, Camera.main.transform.position.x);
    }

    [Fact]
    public void CameraHeightIsStraightBetweenItsPointsAndFlatPastTheEnds()
    {
        // At x 5 the height is 0 + 2 × 5 / 10 = 1. At x 15 it is 2 + (1 − 2) × 5 / 10 = 1.5.
        // Beyond the ends it takes the first or last y.
        Camera.main.GetComponent<CameraScript>().listPositions = new List<Vector2> { new Vector2(0f, 0f), new Vector2(10f, 2f), new Vector2(20f, 1f) };
        Assert.Equal(0f, CameraScript.GetPositionY(-5f));
        Assert.Equal(1f, CameraScript.GetPositionY(5f), 4);
        Assert.Equal(1.5f, CameraScript.GetPositionY(15f), 4);
        Assert.Equal(1f, CameraScript.GetPositionY(30f));
    }

    [Fact]
    public void NoRunnersComeInTheBossFight()
    {
        Frames(1);
        Common.IsBoss = true;
        // Over 500 frames with the boss flag set, no EnemyRun is made.
        Frames(500);
        Assert.Equal(0, Made("EnemyRun"));
    }

    [Fact]
    public void RunnerJumpsAtAJumpMarker()
    {
        Frames(60);
        Teleport(10f);
        GameObject runner = Object.Instantiate(Resources.Load<GameObject>("Prefab/EnemyRun"));
        // Placed near the ground at -1.1, ahead of the hero. Being above -0.5 after 40 frames
        // shows it jumped.
        runner.transform.position = new Vector3(12.5f, -1.1f, 0f);
        Frames(40);
        Assert.True(runner.transform.position.y > -0.5f);
    }

    [Fact]
    public void HidingSpinerTakesNoShotUntilItShows()
    {
        NoRunners();
        Frames(60);
        Teleport(19f);
        SpinerScript[] spiners = Object.FindObjectsOfType<SpinerScript>();
        Shoot(spiners[0].transform, 1);
        // The first spiner dies to one shot for 500, but the hiding one takes no score. After 120
        // frames it has shown and fired, and the next shot adds 500.
        Assert.Equal(500, HeroInfo.Score);
        SpinerScript spiner = spiners[1];
        Assert.True(spiner.isHide && spiner.isMoveHide && spiner.isActive);
        Shoot(spiner.transform, 1);
        Assert.Equal(500, HeroInfo.Score);
        Frames(120);
        Assert.False(spiner.isMoveHide);
        Assert.True(Made("EnemyBulletN") >= 1);
        Shoot(spiner.transform, 1);
        Assert.Equal(1000, HeroInfo.Score);
    }

    [Fact]
    public void TankShowsShootsAndExplodesFor3000()
    {
        NoRunners();
        Frames(60);
        Teleport(20.5f);
        TankScript tank = Object.FindObjectsOfType<TankScript>()[0];
        Frames(60);
        Assert.True(tank.gunGO.activeSelf);
        Frames(150);
        Assert.True(Made("EnemyBulletN") >= 1);
        // Once its gun shows and it has fired, five shots give 3000, and after 60 more frames it
        // is destroyed.
        Shoot(tank.transform, 5);
        Assert.Equal(3000, HeroInfo.Score);
        Frames(60);
        Assert.False(tank);
    }
}
