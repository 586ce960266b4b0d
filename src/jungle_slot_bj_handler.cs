using UnityEngine;

/// <summary>
/// Holds a background reference; it has no behaviour of its own.
/// </summary>
public class jungle_slot_bj_handler : MonoBehaviour
{
    public GameObject bg;
    // Start is called before the first frame update
    void OnEnable()
    {
        
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
