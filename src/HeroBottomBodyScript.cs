/*
 * Switches a sprite's Animator between its Ide, Run, Lie and Water states by setting triggers. A
 * fixed table gives each state's name and trigger parameter. Each public request first checks the
 * current state on layer 0 and does nothing if that state is already playing. While isWater is
 * set, only Water still gets through. Start must run before any request, because it caches the
 * Animator.
 */
using UnityEngine;
using System;

public class HeroBottomBodyScript : MonoBehaviour
{
    /// <summary>
    /// Set from outside this class; while true it blocks Ide, Run and Lie so the water animation is
    /// not replaced. [NonSerialized] keeps it out of the Inspector and saved scene data.
    /// </summary>
    [NonSerialized]
    public bool isWater;

    private Animator animator;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Ide()
    {
        // Returning when Ide is already the current state avoids setting its trigger again while
        // that state plays.
        if(isWater || IsAnimatorStages(new HeroBottomAnimatorType[] { HeroBottomAnimatorType.Ide }))
            return;
        
        // Only Ide turns the SpriteRenderer back on, undoing an earlier ShowSpriteRenderer(false).
        GetComponent<SpriteRenderer>().enabled = true;

        animator.SetTrigger(HeroBottomAnimatorDefineWithType(HeroBottomAnimatorType.Ide).parameter);
    }

    public void Run()
    {
        if(isWater || IsAnimatorStages(new HeroBottomAnimatorType[] { HeroBottomAnimatorType.Run }))
            return;

        animator.SetTrigger(HeroBottomAnimatorDefineWithType(HeroBottomAnimatorType.Run).parameter);
    }

    public void Lie()
    {
        if(isWater || IsAnimatorStages(new HeroBottomAnimatorType[] { HeroBottomAnimatorType.Lie }))
            return;

        animator.SetTrigger(HeroBottomAnimatorDefineWithType(HeroBottomAnimatorType.Lie).parameter);
    }

    public void Water()
    {
        // Water skips the isWater check, so it can be requested while isWater is already true.
        if(IsAnimatorStages(new HeroBottomAnimatorType[] { HeroBottomAnimatorType.Water }))
            return;
        
        animator.SetTrigger(HeroBottomAnimatorDefineWithType(HeroBottomAnimatorType.Water).parameter);
    }

    public void ShowSpriteRenderer(bool show)
    {
        GetComponent<SpriteRenderer>().enabled = show;
    }

    bool IsAnimatorStage(string name)
    {
        // Reads only layer 0's current state, so during a transition the source state is still the
        // one matched.
        return animator.GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    /// <summary>
    /// Returns true as soon as any listed type's state name matches; an empty array gives false.
    /// </summary>
    bool IsAnimatorStages(HeroBottomAnimatorType[] types)
    {
        for (int i = 0; i < types.Length; i++)
        {
            HeroBottomAnimatorDefine define = HeroBottomAnimatorDefineWithType(types[i]);
            if (IsAnimatorStage(define.name))
                return true;
        }

        return false;
    }

    enum HeroBottomAnimatorType
    {
        Ide = 0,
        Run,
        Lie,
        Jump,
        Water,
    }

    struct HeroBottomAnimatorDefine
    {
        public string name;
        public string parameter;

        public HeroBottomAnimatorDefine(string name, string parameter)
        {
            this.name = name;
            this.parameter = parameter;
        }
    }

    /// <summary>
    /// Example: Run gives state "BottomRun" and trigger "run"; a value with no case gives two empty
    /// strings.
    /// </summary>
    private static HeroBottomAnimatorDefine HeroBottomAnimatorDefineWithType(HeroBottomAnimatorType type)
    {
        switch (type)
        {
            case HeroBottomAnimatorType.Ide:
                return new HeroBottomAnimatorDefine("BottomIde", "ide");
            case HeroBottomAnimatorType.Run:
                return new HeroBottomAnimatorDefine("BottomRun", "run");
            case HeroBottomAnimatorType.Lie:
                return new HeroBottomAnimatorDefine("BottomLie", "lie");
            case HeroBottomAnimatorType.Jump:
                return new HeroBottomAnimatorDefine("BottomJump", "jump");
            case HeroBottomAnimatorType.Water:
                return new HeroBottomAnimatorDefine("BottomWater", "water");
            default:
                return new HeroBottomAnimatorDefine(string.Empty, string.Empty);
        }
    }
}
