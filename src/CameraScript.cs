using UnityEngine;
using System.Collections.Generic;

public class CameraScript : MonoBehaviour
{
    public Transform heroTransform;
    public List<Vector2> listPositions;

    // Follows the hero forward only, and stops in the boss fight.
    void Update()
    {
        if (Common.IsBoss)
            return;
        Vector3 pos = transform.position;
        if (heroTransform.position.x > pos.x)
            pos.x = heroTransform.position.x;
        pos.y = GetPositionY(pos.x);
        transform.position = pos;
    }

    // The camera's height along the level: straight lines between its points, flat past the ends.
    public static float GetPositionY(float x)
    {
        List<Vector2> list = Camera.main.GetComponent<CameraScript>().listPositions;
        if (x <= list[0].x)
            return list[0].y;
        for (int i = 1; i < list.Count; i++)
        {
            if (x <= list[i].x)
                return list[i - 1].y + (list[i].y - list[i - 1].y) * (x - list[i - 1].x) / (list[i].x - list[i - 1].x);
        }
        return list[list.Count - 1].y;
    }
}
