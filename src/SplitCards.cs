using UnityEngine;

/// <summary>
/// Empty behaviour; it only marks an object.
/// </summary>
public class SplitCards : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
