/*
 * Base enemy component: an isActive flag plus empty virtual Active and Die hooks. HitScript reads
 * the flag.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {
	public bool isActive;
	virtual public void Active()
	{
	}
	virtual public void Die() {
	}
}
