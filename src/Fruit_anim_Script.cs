using System.Collections;
using System.Collections.Generic;
using Interpolate;
using UnityEngine;

public class Fruit_anim_Script : MonoBehaviour
{	
	Eulers rotate;
	Scale scale;
	public GameObject target;
	public Vector3 From;
	public Vector3 to;
	public float duration;
	public Scope scope;
	float time=0;

	void Start () {		
		// Started by name so StopCoroutine("animate_fruit") can stop it.
		StartCoroutine("animate_fruit");
	}

	void Update () {
	}

	IEnumerator animate_fruit()
	{
		// Any scope other than Eulers or Scale ends the coroutine at once.
		// Each pass tweens out and back, 0.2 s apart, so a pass adds 0.4 s to time.
		switch (scope) {
		case Scope.Eulers:
			while (time <= duration) {			
			time += 0.4f;
			rotate = new Eulers (target.transform, From, to, duration, false);			
					yield return new WaitForSeconds (0.2f);
			rotate = new Eulers (target.transform, to, From, duration, false);			
					yield return new WaitForSeconds (0.2f);
			}
			yield break;
		case Scope.Scale:
			while (time <= duration) {			
				time += 0.4f;
				scale = new Scale (target.transform, From, to, duration);
				yield return new WaitForSeconds (0.2f);
				scale = new Scale (target.transform, to, From, duration);
				yield return new WaitForSeconds (0.2f);
			}
			yield break;
		}
	
	}

	  /// <summary>
	  /// The Inspector saves these as 0 and 1, so renumbering changes saved settings.
	  /// </summary>
	  public enum Scope  {
	  	Eulers = 0,Scale = 1,  	
  	}
}
