/*
 * Holds a static boss-fight flag that CameraScript reads to stop following, which the tests also
 * set directly, plus the main camera's half view size and a 2D vector rotation by degrees.
 */
using UnityEngine;

public static class Common
{
    private static bool isBoss = false;

    public static bool IsBoss
    {
        get
        {
            return isBoss;
        }
        set
        {
            isBoss = value;
        }
    }

    // Half the main camera's view.
    public static Vector2 ScreenSize
    {
        get
        {
            Camera camera = Camera.main;
            return new Vector2(camera.orthographicSize * camera.aspect, camera.orthographicSize);
        }
    }

    public static Vector2 RotateDegrees(Vector2 vector, float degrees)
    {
        float radians = degrees * Mathf.Deg2Rad;
        float cos = Mathf.Cos(radians);
        float sin = Mathf.Sin(radians);
        // Counter-clockwise for positive degrees: (1, 0) rotated by 90 gives about (0, 1).
        return new Vector2(vector.x * cos - vector.y * sin, vector.x * sin + vector.y * cos);
    }
}
