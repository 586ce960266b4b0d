using UnityEngine;

/// <summary>
/// Holds a list of canvases and has no behaviour of its own.
/// </summary>
public class CanvasActivator : MonoBehaviour
{
    public GameObject[] canvasList;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
