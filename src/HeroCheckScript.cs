/*
 * Keeps a trigger object on the hero's transform every physics step and reacts to named triggers
 * it enters. Falling into "Down" kills the hero, "RemoveWater" removes the water object, and
 * "ShowGameFinish" shows the game end. It also forwards death and bullet-type changes to the
 * hero's HeroScript.
 */
using UnityEngine;

public class HeroCheckScript : MonoBehaviour
{
    public Transform heroTransform;

    public GameObject waterGO;

	void FixedUpdate () 
    {
        transform.position = heroTransform.position;
        transform.rotation = heroTransform.rotation;
        transform.localScale = heroTransform.localScale;
    }

    void OnTriggerEnter2D (Collider2D coll) 
    {
        // Contacts are ignored before the hero is ready or after death.
        if (!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;
        
		if(coll.gameObject.name  == "Down")
            Die(true);
        
        if(coll.gameObject.name == "RemoveWater")
        {
            RemoveWater();
            Destroy(coll.gameObject);
        }

        if (coll.gameObject.name == "ShowGameFinish")
        {
            GamePlayControlScript.Instance.ShowGameEnd(true);
        }
	}

    public void Die(bool force = false)
    {
        heroTransform.gameObject.GetComponent<HeroScript>().Die(force);
    }

    void RemoveWater()
    {
        Destroy(waterGO);
    }

    public void SetBulletType(HeroBulletType type)
    {
        heroTransform.GetComponent<HeroScript>().BulletType = type;
    }
}
