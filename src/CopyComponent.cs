/*
 * Copies refComponent's values onto targetComponent through the editor's component clipboard, so
 * it can run only in the editor.
 */
using UnityEngine;

public class CopyComponent : MonoBehaviour
{
    public Component refComponent;
    public Component targetComponent;

    public void Copy()
    {
        UnityEditorInternal.ComponentUtility.CopyComponent(refComponent);
        UnityEditorInternal.ComponentUtility.PasteComponentValues(targetComponent);
    }
}
