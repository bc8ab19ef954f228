/*
 * Counts hits toward heath and calls heathControl, if set, on the hit that reaches it; further
 * hits return early.
 */
using UnityEngine;

public class ControlHeathScript : MonoBehaviour
{
    public delegate void HeathControl(ControlHeathScript sc);

    public int heath;
    public HeathControl heathControl;
    int numberBullet;

    public void IncNumber(int number)
    {
        if (numberBullet >= heath)
            return;
        numberBullet += number;
        if (numberBullet >= heath && heathControl != null)
            heathControl(this);
    }
}
