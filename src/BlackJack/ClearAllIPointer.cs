/*
 * Sends every pointer click on this object to ConditionalUI.Instance.ClearAll, with no other
 * checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BlackJack
{
    public class ClearAllIPointer : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData pointerEventData)
        {

            ConditionalUI.Instance.ClearAll();
        }
    }
}
