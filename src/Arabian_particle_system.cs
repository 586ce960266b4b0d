using UnityEngine;

/// <summary>
/// Empty behaviour; it only marks an object.
/// </summary>
public class Arabian_particle_system : MonoBehaviour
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
