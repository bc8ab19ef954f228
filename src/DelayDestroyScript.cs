/*
 * Destroys its game object once the FixedUpdate time accumulated since it began exceeds timeDelay.
 */
using UnityEngine;

public class DelayDestroyScript : MonoBehaviour {
    public float timeDelay;
    float timeCount;
	// Use this for initialization
	void Start () {
	}
    void FixedUpdate()
    {
        timeCount += Time.deltaTime;
        if (timeCount > this.timeDelay)
        {
            Object.Destroy(this.gameObject);
        }
    }
}
