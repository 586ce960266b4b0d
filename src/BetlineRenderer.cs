/*
 * Draws a bet line by copying the local positions of its point transforms into a UI line renderer,
 * and takes renderer instances from and returns them to the shared "common" object pool.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class BetlineRenderer : MonoBehaviour
{
	public Transform[] points;
	public Material material;
	public UILineRenderer uiRenderer;
	public RectTransform imageRectTransform;

    public line line1;

    public Color color
	{
		get{return material.color;	}
		// Setting the colour updates both the material and the UI renderer, but reading it returns
		// only the material's colour.
		set{ material.color = value; uiRenderer.color = value;}
	}


    public void ResetPoints()
	{
		for (int i = 0; i < points.Length; i++) {
			points [i].localPosition = Vector3.zero;
		}
	}

	public void UpdateLine()
	{
        transform.localScale = Vector3.one;

		uiRenderer.Points = new Vector2[points.Length];
		UnityEngine.Debug.Log ("points : "+points.Length);
		for (int i=0;i<points.Length;i++) {
			uiRenderer.Points [i] = new Vector2 (points [i].localPosition.x, points [i].localPosition.y);
		}


	}

	public static BetlineRenderer Spawn(Transform parent = null)
	{
		var t = OPool.Spawn("common", "BetLineRenderer", Vector3.zero, parent);
		// Spawned renderers start at scale 100, and UpdateLine sets the scale back to one before
		// it copies the points.
		t.localScale = new Vector3(100, 100, 100);

		return t.GetComponent<BetlineRenderer>();
	}

	public static void Despawn(Transform t)
	{
		OPool.Despawn("common", t);
	}
}
