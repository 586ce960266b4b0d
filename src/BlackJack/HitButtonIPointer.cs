/*
 * Forwards any pointer click on this object to the shared ConditionalUI instance's hit handler,
 * keeping no state of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Core;

namespace BlackJack
{
    public class HitButtonIPointer : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData pointerEventData)
        {
            ConditionalUI.Instance.OnHitClick();
        }
    }
}
