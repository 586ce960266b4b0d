/*
 * Keeps a static registry of bet lines grouped by grid size; each enabled line files itself once
 * under its grid's key, and GetList returns the first maxCount in registration order.
 */
using System.Collections.Generic;
using UnityEngine;

public class BetLine : MonoBehaviour
{
	public Int2D gridSize;

	public int LineNumber;
	public List<Int2D> points = new List<Int2D>();
	public List<int> indexes = new List<int>();
	public static Dictionary<string, List<BetLine>> collection = new Dictionary<string, List<BetLine>>();

	public static List<BetLine> GetList(int gridX, int gridY,int maxCount)
	{		
		string s = string.Format("bl{0}x{1}", gridX, gridY);
		print(s);
		// Throws KeyNotFoundException if no line of this grid size has been enabled yet.
		var l = collection[s];
		var p = new List<BetLine>();
		for (int i = 0; i < l.Count && i < maxCount; i++) {
			p.Add (l[i]);
		}
		return p;
	}

	void OnEnable()
	{
		string key = string.Format("bl{0}x{1}", gridSize.x, gridSize.y);
		if(!collection.ContainsKey(key))
			collection.Add(key, new List<BetLine>());
		if(!collection[key].Contains(this))
			collection[key].Add(this);


		SetLinearIndexes();
	}

	// A destroyed line (its scene unloaded) leaves the collection; a disabled one keeps its place.
	void OnDestroy()
	{
		string key = string.Format("bl{0}x{1}", gridSize.x, gridSize.y);
		if(collection.ContainsKey(key))
			collection[key].Remove(this);
	}

	public void SetLinearIndexes()
	{
		indexes.Clear();
		for (int i = 0; i < points.Count; i++)
		{
			// Row-major index: on a 5-wide grid, point (2, 1) becomes 2 + 1*5 = 7.
			indexes.Add((points[i].x + points[i].y*gridSize.x));
		}
	}
}
