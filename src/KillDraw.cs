/*
 * Unity component holding one serialized line image prefab reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillDraw : MonoBehaviour
{
    public GameObject LineImage_Prefab;


    private void LineDraw ()
    {

    }

    
}
