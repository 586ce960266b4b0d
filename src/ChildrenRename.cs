/*
 * Renames every child with format, where {0} is the child's old name and {1} its index.
 */
using UnityEngine;

public class ChildrenRename : MonoBehaviour {
	public string format;

	public void Rename () {
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.name = string.Format(format, transform.GetChild(i).gameObject.name, i.ToString());
	}
}
