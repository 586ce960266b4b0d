/*
 * Starting when enabled, plays the source's clip every gap seconds in an endless loop; PlayOneShot
 * lets the plays overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioLoop : MonoBehaviour {
	public AudioSource source;
	public float gap;

	void OnEnable () {
		StartCoroutine("Loop");
	}
	
	IEnumerator Loop () {
		while (true) {
			source.PlayOneShot(source.clip);
			yield return new WaitForSeconds(gap);
		}
	}
}
