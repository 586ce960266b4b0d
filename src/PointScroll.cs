using UnityEngine;

// The lobby's scroll view of game titles (a scene reference only; the code moves nothing through it).
public class PointScroll : MonoBehaviour
{
}
