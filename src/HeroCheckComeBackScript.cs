using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a list filled in the Inspector; the class adds no behavior of its own.
/// </summary>
public class HeroCheckComeBackScript : MonoBehaviour
{

    public List<GameObject> listActive;

    // Use this for initialization
    void Start()
    {

    }
}
