/*
 * Animates this object's transform with Interpolate helpers started from coroutines. Enabling the
 * component starts ScaleAnimation, which runs from fromAnim to toAnim over time seconds.
 */
using UnityEngine;
using System.Collections;

public class anim : MonoBehaviour {

    Interpolate.Scale scaleAnim;
    public Vector3 fromAnim, toAnim;
    public float time;
    public bool loop = false;
    public int numberOfframes;

    // Use this for initialization
    void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    Interpolate.Position pos;

    void OnEnable()
    {
        StartCoroutine("ScaleAnimation");
    }

    IEnumerator ScaleAnimation()
    {
        scaleAnim = new Interpolate.Scale(this.gameObject.transform, fromAnim, toAnim, time);
        yield return new WaitForSeconds(time);
        // When looping, it plays the reverse leg and then starts a new coroutine instead of
        // looping in place, so each cycle takes 2 × time seconds.
        if (loop)
        {
            scaleAnim = new Interpolate.Scale(this.gameObject.transform, toAnim, fromAnim, time);
            yield return new WaitForSeconds(time);
            StartCoroutine("ScaleAnimation");
        }
        
    }
    /// <summary>
    /// Follows the same two-leg pattern for position; OnEnable does not start it.
    /// </summary>
    IEnumerator PositionAnimation()
    {
        pos = new Interpolate.Position(this.gameObject.transform, fromAnim, toAnim, time, false);
        yield return new WaitForSeconds(time);
        if (loop)
        {
            pos = new Interpolate.Position(this.gameObject.transform, toAnim, fromAnim, time, false);
            yield return new WaitForSeconds(time);
            StartCoroutine("PositionAnimation");
        }
    }

}
