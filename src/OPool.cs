using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of copies of its prefabs, found by prefab name: Spawn hands out a free copy (or makes a
/// new one), Despawn takes a copy back and keeps it hidden under the pool. Enabled pools are
/// registered by key for the static forms.
/// </summary>
public class OPool : MonoBehaviour
{
    [System.Serializable]
    public class ObjectDetails
    {
        public Transform prefab;
    }

    static Dictionary<string, OPool> pools = new Dictionary<string, OPool>();

    public string key;
    public ObjectDetails[] objects;
    Dictionary<string, Stack<Transform>> free = new Dictionary<string, Stack<Transform>>();

    void OnEnable()
    {
        pools[key] = this;
    }

    void OnDisable()
    {
        OPool p;
        if (pools.TryGetValue(key, out p) && p == this) pools.Remove(key);
    }

    /// <summary>An active copy of the prefab of that name, under the pool; null when there is none.</summary>
    public Transform Spawn(string prefabName)
    {
        Transform t;
        Stack<Transform> stack;
        if (free.TryGetValue(prefabName, out stack) && stack.Count > 0)
            t = stack.Pop();
        else
        {
            ObjectDetails d = System.Array.Find(objects, o => o.prefab.name == prefabName);
            if (d == null)
            {
                Debug.LogError("Pool " + key + " has no " + prefabName);
                return null;
            }
            t = Instantiate(d.prefab, transform);
            t.name = prefabName;
        }
        t.gameObject.SetActive(true);
        return t;
    }

    public void Despawn(Transform t)
    {
        Stack<Transform> stack;
        if (!free.TryGetValue(t.name, out stack)) free[t.name] = stack = new Stack<Transform>();
        t.gameObject.SetActive(false);
        t.SetParent(transform, false);
        if (!stack.Contains(t)) stack.Push(t);
    }

    public static Transform Spawn(string poolKey, string prefabName, Vector3 position, Transform parent)
    {
        Transform t = pools[poolKey].Spawn(prefabName);
        t.SetParent(parent, false);
        t.position = position;
        return t;
    }

    public static void Despawn(string poolKey, Transform t)
    {
        pools[poolKey].Despawn(t);
    }
}
