/*
 * Spawns a running enemy at a screen edge whenever its timer passes timeAddEnemy, except during
 * the boss fight. It places the enemy on the ground height CameraScript reports for that x and
 * aims it toward the hero. A coroutine re-randomizes the spawn interval periodically.
 */
using UnityEngine;
using System.Collections;

public class RunnerGroupScript : MonoBehaviour {
	float timeCount;
	float timeAddEnemy = 8.0f;
	public Transform heroTransform;
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(RandomNewTimeAddEnemy(0));
	}
	void FixedUpdate()
	{
        if(Common.IsBoss)
            return;
		timeCount += Time.deltaTime;
		if(timeCount > timeAddEnemy)
		{
			timeCount = 0;
			AddEnemy();
		}
	}

	void AddEnemy()
	{
		// The integer overload returns 0, 1 or 2. Only 1 spawns at the right edge, so two thirds
		// of spawns come from the left.
		int index = Random.Range(0, 3);
		float x = 0;
		if(index == 1)
		{
			x = Camera.main.transform.position.x + (Common.ScreenSize.x + 0.5f);
		}
		else
		{
			x = Camera.main.transform.position.x - (Common.ScreenSize.x + 0.5f);
		}
		float y = CameraScript.GetPositionY(x);
		GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/EnemyRun"));
		Vector3 newPos;
		// Lowered slightly from the reported height and placed at a fixed depth.
		newPos.y = y - 0.23f;
		newPos.x = x;
		newPos.z = -3.3f;
		go.transform.parent = transform;
		go.transform.position = newPos;
		go.GetComponent<RunScript>().isMoveRight = heroTransform.position.x > newPos.x;
	}

	/// <summary>
	/// Sets the interval to a random 3 to 5 s, then repeats after 10 to 14 s, since the integer
	/// Range excludes 15. The first call happens at once, so the initial 8 s lasts about a frame.
	/// </summary>
	IEnumerator RandomNewTimeAddEnemy(float delay)
	{
		yield return new WaitForSeconds(delay);
		timeAddEnemy = Random.Range(3, 5.0f);
		StartCoroutine(RandomNewTimeAddEnemy(Random.Range(10, 15)));
	}
}
