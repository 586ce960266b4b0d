using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class floatingBubble : MonoBehaviour
{
    public Transform bubbleMaxPosition;
    public Transform bubbleMinPosiiton;
    public Vector3 randomPosition;
    public Vector3 startPosition;
    public Vector3 restrictedArea;
    private float speed = 5;
    public GameObject bubble;
    // Start is called before the first frame update
    void Start()
    {
        // Moves the bubble to this object's local position once at start.
        bubble.transform.localPosition = transform.localPosition;
        
    }

    /// <summary>
    /// Nothing in this class starts this coroutine, so it runs only when started from elsewhere.
    /// </summary>
    IEnumerator bubblefloat(float delay = 0.011f)
    {
        Debug.Log("Inside bubbleFloat");
        // The wait grows by one frame's deltaTime per pass, so the loop ends once it passes 2
        // seconds.
        while (delay <= 2.0f)
        {
            Debug.Log("Inside bubbleFloat while loop");

            Debug.Log("Inside bubbleFloat while loop and delay value" + delay);
            yield return new WaitForSeconds(delay);
            delay += Time.deltaTime;
            randomPosition = new Vector3(this.transform.position.x, this.transform.position.y + Random.Range(-0.5f, 0.5f), this.transform.position.z);
            transform.position = Vector3.Lerp(transform.position, randomPosition, 0.5f);
        }
        randomPosition = new Vector3(this.transform.position.x, this.transform.position.y + Random.Range(-1.0f, 1.0f), this.transform.position.z);
        // Starts a fresh copy of itself, so once started the float repeats with no end.
        StartCoroutine(bubblefloat(0.01f));



    }

    // Update is called once per frame
    void Update()
    {
        restrictedArea = startPosition;
        // Both axes use the same sine, so the object moves along a diagonal of amplitude speed, 5,
        // around startPosition; z stays at startPosition's z.
        restrictedArea += new Vector3(Mathf.Sin(Time.fixedTime) * speed, Mathf.Sin(Time.fixedTime) * speed, 0);
        // Writing the position every frame overrides any move made by bubblefloat.
        transform.localPosition = restrictedArea;

    }
}
