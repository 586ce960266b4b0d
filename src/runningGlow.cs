/*
 * Starts a coroutine that waits one second for each segment of a bet line renderer's points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class runningGlow : MonoBehaviour
{
    public BetlineRenderer BetlineRendererobj_;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void glowOfLine(BetlineRenderer lr)
    {
        StartCoroutine(glow_(1f, lr));
    }

    IEnumerator glow_(float delay, BetlineRenderer lr)
    {
        // With 5 points, the loop waits four times, for 1 second each.
        for (int i = 1; i < lr.points.Length; i++)
        {
            yield return new WaitForSeconds(delay);
        }
    }
}
