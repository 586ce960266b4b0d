using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a static stack of insurance objects shared across the whole scene.
/// </summary>
public class InsuranceStack : MonoBehaviour
{
    public static Stack<GameObject> insuranceTrack = new Stack<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
