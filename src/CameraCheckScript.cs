/*
 * Lives on the camera, whose trigger box covers the view. Any object whose collider first touches
 * that box has its script activated, and reaching the boss also sets Common.IsBoss, which stops
 * the camera following.
 */
using UnityEngine;

public class CameraCheckScript : MonoBehaviour
{
    // What enters the view is woken.
    void OnTriggerEnter2D(Collider2D coll)
    {
        NonMoveScript nonMoveScript = coll.GetComponent<NonMoveScript>();
        if (nonMoveScript)
            nonMoveScript.Active();

        TankScript tankScript = coll.GetComponent<TankScript>();
        if (tankScript)
            tankScript.Active();

        GateEnemyScript gateScript = coll.GetComponent<GateEnemyScript>();
        if (gateScript)
            gateScript.Active();

        SpinerScript spinerScript = coll.GetComponent<SpinerScript>();
        if (spinerScript)
            spinerScript.isActive = true;

        BossScript bossScript = coll.GetComponent<BossScript>();
        if (bossScript)
        {
            Common.IsBoss = true;
            bossScript.Active();
        }
    }

    /// <summary>
    /// With the camera at x = 10 and Common.ScreenSize.x = 4, this gives 7.
    /// </summary>
    public float PositionReborn()
    {
        return transform.position.x - Common.ScreenSize.x + 1f;
    }
}
