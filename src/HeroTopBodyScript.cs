/*
 * Drives the hero's upper-body Animator with triggers, each pose paired with the animator state it
 * leads to. Most pose setters first check whether layer 0 is already in that state and return if
 * so, because HeroScript calls them every physics step; without the check the trigger would be set
 * again each step. Jump and Die set their trigger without a check. Shots use a trigger string
 * passed in by HeroScript. Rotate and UnRotate spin the transform and reset it for the airborne
 * somersault.
 */
using UnityEngine;

public class HeroTopBodyScript : MonoBehaviour
{
    /// <summary>
    /// name is the animator state checked by IsAnimatorStage; parameter is the trigger that leads
    /// there.
    /// </summary>
    private struct HeroTopAnimatorDefine
    {
        public string name;
        public string parameter;
        public HeroTopAnimatorDefine(string name, string parameter)
        {
            this.name = name;
            this.parameter = parameter;
        }
    }
    enum HeroTopAnimatorType
    {
        Ide,
        Run,
        Lie,
        Jump,
        ShotNormal,
        ShotUp1,
        ShotUp2,
        ShotDown1,
        ShotDown2,
        LookUp1,
        LookUp2,
        LookDown1,
        LookDown2,
        Die,
    }
    public GameObject rotateTarget;
    public Animator topAnimator;
    /// <summary>
    /// Last pose set through a guarded setter, which Unfire replays. Until one runs, it holds Ide,
    /// the enum's first value.
    /// </summary>
    private HeroTopAnimatorType lastAnimation;

    void Start()
    {
        // Replaces any Animator assigned in the Inspector with the one on this object.
        topAnimator = GetComponent<Animator>();
    }

    /// <summary>
    /// Example: while TopIde plays, repeated calls return without touching the Animator. From
    /// TopRun, the ide trigger is set and lastAnimation becomes Ide.
    /// </summary>
    public void Ide()
    {
        if (IsAnimatorStages(new HeroTopAnimatorType[]{
            HeroTopAnimatorType.Ide,
        }))
        {
            return;
        }
        lastAnimation = HeroTopAnimatorType.Ide;
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(HeroTopAnimatorType.Ide).parameter);
    }

    public void Run()
    {
        if (IsAnimatorStages(new HeroTopAnimatorType[]{
            HeroTopAnimatorType.Run,
        }))
        {
            return;
        }
        lastAnimation = HeroTopAnimatorType.Run;
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(HeroTopAnimatorType.Run).parameter);
    }

    public void Lie()
    {
        if (IsAnimatorStages(new HeroTopAnimatorType[]{
            HeroTopAnimatorType.Lie,
        }))
        {
            return;
        }
        lastAnimation = HeroTopAnimatorType.Lie;
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(HeroTopAnimatorType.Lie).parameter);
    }

    /// <summary>
    /// No state check: HeroScript calls this on each airborne step, so the jump trigger is set
    /// again every step and lastAnimation stays unchanged.
    /// </summary>
    public void Jump()
    {
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(HeroTopAnimatorType.Jump).parameter);
    }

    public void LookUp1()
    {
        if (IsAnimatorStages(new HeroTopAnimatorType[]{
            HeroTopAnimatorType.LookUp1,
        }))
        {
            return;
        }
        lastAnimation = HeroTopAnimatorType.LookUp1;
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(HeroTopAnimatorType.LookUp1).parameter);
    }

    public void LookUp2()
    {
        if (IsAnimatorStages(new HeroTopAnimatorType[]{
            HeroTopAnimatorType.LookUp2,
        }))
        {
            return;
        }
        lastAnimation = HeroTopAnimatorType.LookUp2;
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(HeroTopAnimatorType.LookUp2).parameter);
    }

    public void LookDown1()
    {
        if (IsAnimatorStages(new HeroTopAnimatorType[]{
            HeroTopAnimatorType.LookDown1,
        }))
        {
            return;
        }
        lastAnimation = HeroTopAnimatorType.LookDown1;
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(HeroTopAnimatorType.LookDown1).parameter);
    }

    public void LookDown2()
    {
        if (IsAnimatorStages(new HeroTopAnimatorType[]{
            HeroTopAnimatorType.LookDown2,
        }))
        {
            return;
        }
        lastAnimation = HeroTopAnimatorType.LookDown2;
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(HeroTopAnimatorType.LookDown2).parameter);
    }

    public void Die()
    {
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(HeroTopAnimatorType.Die).parameter);
    }

    /// <summary>
    /// Skips the trigger when the matching shot state is already playing, so a held button does not
    /// restart the pose. A name with no matching check always sets its trigger.
    /// </summary>
    public void Fire(string name)
    {
        AnimatorStateInfo info = topAnimator.GetCurrentAnimatorStateInfo(0);
        if (name == "shot_normal" && info.IsName("TopShotNormal"))
        {
            return;
        }

        if (name == "shot_up_1" && info.IsName("TopShotUp1"))
        {
            return;
        }

        if (name == "shot_up_2" && info.IsName("TopShotUp2"))
        {
            return;
        }

        if (name == "shot_down_2" && info.IsName("TopShotDown2"))
        {
            return;
        }

        if (name == "shot_lie" && info.IsName("TopShotLie"))
        {
            return;
        }

        topAnimator.SetTrigger(name);
    }

    /// <summary>
    /// Does nothing while the jump state plays. Otherwise it re-triggers the last recorded pose.
    /// </summary>
    public void Unfire()
    {
        if (IsAnimatorStages(new HeroTopAnimatorType[]{
            HeroTopAnimatorType.Jump,
        }))
        {
            return;
        }
        topAnimator.SetTrigger(HeroTopAnimatorDefineWithType(lastAnimation).parameter);
    }

    /// <summary>
    /// Turns -1440 degrees per second about z through its own position, four clockwise turns a
    /// second. With a 0.02 s step, that is -28.8 degrees per call.
    /// </summary>
    public void Rotate()
    {
        Vector3 vectorAxis = new Vector3(0, 0, 1);
        Vector3 target = transform.position;
        transform.RotateAround(target, vectorAxis, -1440 * Time.deltaTime);
    }

    /// <summary>
    /// Also zeroes the local position, which clears any offset applied to this transform, such as
    /// the water offset.
    /// </summary>
    public void UnRotate()
    {
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        transform.localPosition = new Vector3(0, 0, 0);
    }

    private bool IsAnimatorStage(string name)
    {
        return topAnimator.GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    /// <summary>
    /// Checks animator layer 0 only, and returns true as soon as any listed type's state is
    /// current.
    /// </summary>
    private bool IsAnimatorStages(HeroTopAnimatorType[] types)
    {
        for (int i = 0; i < types.Length; i++)
        {
            HeroTopAnimatorDefine info = HeroTopAnimatorDefineWithType(types[i]);
            if(IsAnimatorStage(info.name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps each pose to its state name and trigger; ShotDown1 and LookDown1 entries exist even
    /// though no caller here requests them.
    /// </summary>
    private static HeroTopAnimatorDefine HeroTopAnimatorDefineWithType(HeroTopAnimatorType type)
    {
        switch (type)
        {
            case HeroTopAnimatorType.Ide:
                return new HeroTopAnimatorDefine("TopIde", "ide");
            case HeroTopAnimatorType.Run:
                return new HeroTopAnimatorDefine("TopRun", "run");
            case HeroTopAnimatorType.Lie:
                return new HeroTopAnimatorDefine("TopLie", "lie");
            case HeroTopAnimatorType.Jump:
                return new HeroTopAnimatorDefine("TopJump", "jump");
            case HeroTopAnimatorType.ShotNormal:
                return new HeroTopAnimatorDefine("TopShotNormal", "shot_normal");
            case HeroTopAnimatorType.ShotUp1:
                return new HeroTopAnimatorDefine("TopShotUp1", "shot_up_1");
            case HeroTopAnimatorType.ShotUp2:
                return new HeroTopAnimatorDefine("TopShotUp2", "shot_up_2");
            case HeroTopAnimatorType.ShotDown1:
                return new HeroTopAnimatorDefine("TopShotDown1", "shot_down_1");
            case HeroTopAnimatorType.ShotDown2:
                return new HeroTopAnimatorDefine("TopShotDown2", "shot_down_2");
            case HeroTopAnimatorType.LookUp1:
                return new HeroTopAnimatorDefine("TopLookUp1", "lookup1");
            case HeroTopAnimatorType.LookUp2:
                return new HeroTopAnimatorDefine("TopLookUp2", "lookup2");
            case HeroTopAnimatorType.LookDown1:
                return new HeroTopAnimatorDefine("TopLookDown1", "lookdown1");
            case HeroTopAnimatorType.LookDown2:
                return new HeroTopAnimatorDefine("TopLookDown2", "lookdown2");
            case HeroTopAnimatorType.Die:
                return new HeroTopAnimatorDefine("TopDie", "die");
            default:
                return new HeroTopAnimatorDefine(string.Empty, string.Empty);
        }
    }
}
