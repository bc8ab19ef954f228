/*
 * Enemy spawner. While isActive, every timeShow seconds it spawns two random enemies from
 * enemyClones, the second one second after the first. Each enemy is placed just above the gate,
 * faces the hero and performs a short hidden-then-visible jump. The gate destroys itself once it
 * falls more than two units behind the left screen edge.
 */
using UnityEngine;
using System.Collections;

public class GateEnemyScript : MonoBehaviour {
	public bool isActive;
	public Transform enemyGroup;
	public GameObject[] enemyClones;
	float timeCount;
    public float timeShow = 6;
    public Transform heroTranform;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!isActive)
			return;
		timeCount += Time.deltaTime;
		if(timeCount > this.timeShow)
		{
			timeCount = 0;
			StartCoroutine(RandomEnemy(0));
            StartCoroutine(RandomEnemy(1));
        }
        if(transform.position.x < Camera.main.transform.position.x - Common.ScreenSize.x - 2)
        {
            Destroy(this.gameObject);
        }
	}
	public void Active()
	{
		isActive = true;
    }

    IEnumerator RandomEnemy(float delay)
    {

        yield return new WaitForSeconds(delay);
        // No spawns once the game has finished, even for coroutines already waiting.
        if (!HeroInfo.IsGameFinish)
        {
            int index = Random.Range(0, enemyClones.Length);
            GameObject go = Instantiate(enemyClones[index]);
            go.transform.parent = enemyGroup;
            // A hero to the gate's right makes the enemy run right; the x scale of -1 mirrors the
            // sprite to match.
            bool isMoveRight = transform.position.x < heroTranform.position.x ? true : false;
            Vector3 pos = transform.position;
            pos.z = -3f;
            pos.y += 0.6f;
            go.transform.position = pos;
            RunScript runSc = go.GetComponent<RunScript>();
            runSc.isMoveRight = isMoveRight;
            // A low first jump out of the gate. RunScript.Jump resets jumpPower to 8 afterwards,
            // and rotate makes the enemy re-aim at the hero when it first lands.
            runSc.jumpPower = 3.0f;
            runSc.rotate = true;
            go.transform.localScale = new Vector3(isMoveRight ? -1 : 1, 1, 1);
            // Hidden for 0.1 s until Jump shows it and starts the jump.
            go.GetComponent<SpriteRenderer>().enabled = false;
            StartCoroutine(Jump(runSc, 0.1f));
        }
    }

    IEnumerator Jump(RunScript sc, float delay)
    {
        yield return new WaitForSeconds(delay);
        sc.GetComponent<SpriteRenderer>().enabled = true;
        sc.StartCoroutine(sc.Jump(0));
    }
}
