/*
 * Holds the hero's game state as static values shared by every script: ready and dead flags,
 * defense, game finish, score and health. Init resets them to a new game's values, with a score of
 * 0 and health of 5.
 */
using UnityEngine;

public static class HeroInfo
{
    private static bool isReadly = true;
    public static bool IsReadly
    {
        set
        {
            isReadly = value;
        }
        get
        {
            return isReadly;
        }
    }

    private static int heath = 0;
    private static int score = 0;
    private static bool isDie = false;
    private static bool isDefense = false;
    private static bool isGameFinish = false;

    public static bool IsDie
    {
        get
        {
            return isDie;
        }
        set
        {
            isDie = value;
        }
    }

    public static int Score
    {
        set
        {
            // The field stores the value plus 6 and the getter subtracts it again, so reads return
            // what was written: setting 500 stores 506 and reads back 500.
            score = value + 6;
        }
        get
        {
            return score - 6;
        }
    }

    public static int Heath
    {
        set
        {
            // Uses the same offset scheme with 4: Init's health of 5 is stored as 9.
            heath = value + 4;
        }
        get
        {
            return heath - 4;
        }
    }

    public static void Init()
    {
        HeroInfo.Score = 0;
        HeroInfo.Heath = 5;
        HeroInfo.IsDie = false;
        HeroInfo.IsReadly = true;
		HeroInfo.IsGameFinish = false;
    }

    public static bool IsDefense
    {
        get
        {
            return isDefense;
        }
        set
        {
            isDefense = value;
        }
    }

    public static bool IsGameFinish
    {
        get
        {
            return isGameFinish;
        }
        set
        {
            isGameFinish = value;
        }
    }
}
