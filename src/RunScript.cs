/*
 * Ground enemy that runs horizontally. It jumps at Jump-tagged triggers and dies to hero bullets
 * for 100 points. It kills the hero on touching HeroCheck. Landing on ground or a gate resumes
 * running; isGround and the vertical velocity decide when horizontal speed is applied. It is
 * destroyed more than four units beyond either screen edge.
 */
using UnityEngine;
using System.Collections;

public class RunScript : MonoBehaviour {
	bool		isDie;
	public bool 	isGround = true;
	public bool 	isMoveRight = true;
	public float 	speed = 2;
	public float 	jumpPower = 8;
	Rigidbody2D  rigid2D;
	public bool rotate;
	public Transform heroTransform;

	// Use this for initialization
	void Start () {
		// Starts airborne, so Move applies no horizontal speed until the first landing.
		isGround = false;
		rigid2D = GetComponent<Rigidbody2D>();
		// Needs a scene object named Hero.
		heroTransform = GameObject.Find("Hero").transform;
	}
	void FixedUpdate()
	{
		if(isDie)
			return;
		Move();
		// Faces the direction of travel; negative x velocity keeps scale 1, and positive x
		// velocity mirrors the sprite.
		if(rigid2D.velocity.x != 0)
			transform.localScale = new Vector3(rigid2D.velocity.x < 0 ? 1 : -1, 1, 1);
        float posx = transform.position.x;
        if (posx < Camera.main.transform.position.x - Common.ScreenSize.x - 4)
        {
            Destroy(this.gameObject);
        }
        if (posx > Camera.main.transform.position.x + Common.ScreenSize.x + 4)
        {
            Destroy(this.gameObject);
        }
    }

	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.tag == "Jump")
		{
			Jump();
		}
		// Handled before the hero-state check, so hero bullets still kill while the hero is not
		// ready or dead.
		if(coll.gameObject.tag == "HeroBullet")
		{
			HeroInfo.Score += 100;
			StartCoroutine(Die(0.2f));
		}
        if(!HeroInfo.IsReadly || HeroInfo.IsDie)
            return;
		if (coll.gameObject.name == "HeroCheck") 
		{
            coll.gameObject.GetComponent<HeroCheckScript>().Die(false);

        }
	}
	void OnCollisionEnter2D(Collision2D coll) {
		if(
			coll.gameObject.tag == "Ground" ||
            coll.gameObject.tag == "GroundMoveDown" ||
			coll.gameObject.tag == "WaterGround" ) 	
		{
            // Only counts as a landing when not rising, so touching ground on the way up does not
            // cancel a jump.
            if(rigid2D.velocity.y <= 0.001f)
            {
                isGround = true;
                GetComponent<Animator>().SetTrigger("run");
                rigid2D.velocity = new Vector2(0, 0);
                // A one-time re-aim toward the hero after the first landing of a gate-spawned
                // enemy.
                if (rotate)
                {
                    rotate = false;
                    isMoveRight = heroTransform.position.x > transform.position.x;
                }
            }
				
		}
		// Gates count as ground regardless of vertical velocity.
		if(coll.gameObject.tag == "Gate") 	
		{
			isGround = true;
			GetComponent<Animator>().SetTrigger("run");
			rigid2D.velocity = new Vector2(0, 0);
		}
	}
	void RandomNext()
	{
		Jump();
	}

	/// <summary>
	/// On the ground, horizontal speed is set every step. In the air it is set only while rising,
	/// so while falling the x velocity is left unchanged.
	/// </summary>
	void Move()
	{
		if(isGround)
		{
			rigid2D.velocity = new Vector2(isMoveRight ? speed : -speed, rigid2D.velocity.y);
		}
		else
		{
			if(rigid2D.velocity.y > 0)
			{
				rigid2D.velocity = new Vector2(isMoveRight ? speed : -speed, rigid2D.velocity.y);
			}
		}
	}
	
	public IEnumerator Jump(float delay)
	{
		yield return new WaitForSeconds(delay);
		Jump();
	}
	public void Jump()
	{
		isGround = false;
		GetComponent<Animator>().SetTrigger("jump");
		Vector2 velocity = rigid2D.velocity;
		velocity.y = jumpPower;
		velocity.x = isMoveRight ? speed : -speed;
		rigid2D.velocity = velocity;
		// Restores the default so a lowered jumpPower set by the spawner applies to one jump only.
		jumpPower = 8;
	}

	IEnumerator Die(float delay)
	{
		isDie = true;
		GetComponent<Animator>().SetTrigger("die");
		// Knocked up and backward relative to its facing: scale 1 (facing left) gives x velocity
		// -1.
		Vector2 velocity = new Vector2(transform.localScale.x > 0 ? -1 : 1, 4);
		GetComponent<Rigidbody2D>().velocity = velocity;
		Destroy(GetComponent<BoxCollider2D>());
		Destroy(GetComponent<PolygonCollider2D>());
		yield return new WaitForSeconds(delay);
		GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/Explosive"));
		go.transform.position = transform.position;
		Destroy(this.gameObject);
	}
}
