/*
 * Declares a MonoBehaviour component whose one private method has an empty body.
 */
using UnityEngine;

public class Dummy : MonoBehaviour
{
    private void CheckClass()
    {
        
    }
}
