/*
 * Forwards every pointer click on this object straight to ConditionalUI.Instance.OnStandClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace BlackJack
{
    public class StandButtonIPointer : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData pointerEventData)
        {
            ConditionalUI.Instance.OnStandClick();

        }
    }
}
