using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has only empty Start and Update methods, so attaching it adds no behaviour.
/// </summary>
public class InfoScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
