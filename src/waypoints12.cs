using UnityEngine;

public class waypoints12 : MonoBehaviour
{
    /// <summary>
    /// Callers must fill every entry; a null entry throws when it is reached.
    /// </summary>
    public Transform[] waypoints = new Transform[5];
    public float speed = 1f;
    int cur = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
         
    }

    /// <summary>
    /// Moves one step of speed units per call; the caller must call it repeatedly.
    /// </summary>
    public void glowLine()
    {
        if (transform.position != waypoints[cur].position)
        {
            Vector2 p = Vector2.MoveTowards(transform.position, waypoints[cur].position, speed);
            GetComponent<Rigidbody2D>().MovePosition(p);
        }
        else cur = (cur + 1) % waypoints.Length;
    }
}
