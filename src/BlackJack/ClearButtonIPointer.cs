/*
 * Sends every pointer click on this object to ConditionalUI.Instance.Clear, with no other checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BlackJack
{
    public class ClearButtonIPointer : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData pointerEventData)
        {
            ConditionalUI.Instance.Clear();
        }
    }
}
