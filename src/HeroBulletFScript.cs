/*
 * Spins a moving body in place each physics step, turning 1440 degrees per second in a direction
 * set by the sign of its horizontal velocity, and mirrors it on x to match.
 */
using UnityEngine;

public class HeroBulletFScript : MonoBehaviour
{
    private Rigidbody2D rigid2D;

    public GameObject circle;

    // Use this for initialization
    void Start()
    {
        rigid2D = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        Vector3 axis = new Vector3(0, 0, 1);
        Vector3 centerVector = transform.position;

        float scale = rigid2D.velocity.x < 0 ? 1 : -1;

        transform.RotateAround(centerVector, axis, scale * 2 * 720 * Time.deltaTime);
        transform.localScale = new Vector3(-scale, 1, 1);
    }
}
