using System;
using UnityEngine;

// A UI panel: opened by activating its object, which raises Activated; Deactivate closes it.
public class Panel : MonoBehaviour
{
    public event Action Activated;

    void OnEnable()
    {
        if (Activated != null)
            Activated();
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
