/*
 * Damage counter for enemies with an EnemyScript. Hit adds to a running bullet count; once the
 * count reaches heath, it plays numberEX staggered explosions and removes the box collider.
 */
using UnityEngine;
using System.Collections;

public class HitScript : MonoBehaviour {
	public MonoBehaviour 	removeScript;
	public int				numberEX;
	public int 				heath;
	int 					numberBullet;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Plays the hit sound even when the enemy is inactive or already dead. Example with heath 3
	/// and hits of 2: the count goes to 2, then 4, which triggers Die once. Later hits return
	/// early.
	/// </summary>
	public void Hit(int numer)
	{
		GetComponent<AudioSource>().Play();
		EnemyScript enemySc = GetComponent<EnemyScript>();
		if(!enemySc.isActive)
			return;
		if(numberBullet >= heath)
			return;
		numberBullet += numer;
		if(numberBullet >= heath)
		{
			Die();
			Destroy(GetComponent<BoxCollider2D>());
		}
	}
	public void Die()
	{
		float delay = 0;
		// Explosions appear at 0.1, 0.2 and so on seconds, each within 0.6 units of the enemy.
		for(int i = 0; i < numberEX; i++)
		{
			delay += 0.1f;
			StartCoroutine(Explosive(delay, RandomPos()));
		}
		StartCoroutine(Remove(delay));
	}

	IEnumerator Explosive(float delay, Vector3 position)
	{
		yield return new WaitForSeconds(delay);
		GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/Explosive"));
		position.z = -4;
		go.transform.position = position;
	}

	IEnumerator Remove(float delay)
	{
		yield return new WaitForSeconds(delay);
	}



	Vector2 RandomPos()
	{
		Vector2	pos = transform.position;
		Vector2 distance = new Vector2(0.6f, 0.6f);
		Vector2 newPos;
		newPos.x = Random.Range(pos.x - distance.x, pos.x + distance.x);
		newPos.y = Random.Range(pos.y - distance.y, pos.y + distance.y);
		return newPos;
	}
}
