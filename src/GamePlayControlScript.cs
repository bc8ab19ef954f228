/*
 * Holds the game's end state: Start publishes the instance, resets HeroInfo and clears the boss
 * flag, and ShowGameEnd marks the game finished and shows the win or over marker, either at once
 * or, after a delay, as a win.
 */
using UnityEngine;
using System.Collections;

public class GamePlayControlScript : MonoBehaviour
{
    public static GamePlayControlScript Instance;

    public GameObject gameWinGO;
    public GameObject gameOverGO;

    void Start()
    {
        Instance = this;
        HeroInfo.Init();
        Common.IsBoss = false;
    }

    public void ShowGameEnd(bool isWin)
    {
        HeroInfo.IsGameFinish = true;
        if (isWin)
            gameWinGO.SetActive(true);
        else
            gameOverGO.SetActive(true);
    }

    public void ShowGameEnd(float delay)
    {
        StartCoroutine(ShowGameWin(delay));
    }

    IEnumerator ShowGameWin(float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowGameEnd(true);
    }
}
