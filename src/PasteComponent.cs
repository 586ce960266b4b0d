using UnityEngine;

#if UNITY_EDITOR
using UnityEditorInternal;
#endif


public class PasteComponent : MonoBehaviour
{
    public Component refComponent;
    public Component[] targetComponents;

    public void Paste()
    {
        UnityEditorInternal.ComponentUtility.CopyComponent(refComponent);
        foreach (Component target in targetComponents)
            UnityEditorInternal.ComponentUtility.PasteComponentValues(target);
    }
}
