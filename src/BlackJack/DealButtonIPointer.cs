/*
 * A click calls the BlackJack deal handler and then runs the initial card-dealing animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BlackJack
{
    public class DealButtonIPointer : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData pointerEventData)
        {
            SFSBlackJack.Instance.onDeal();
            CardAnimPositions.Instance.DealCards_Initially();
        }


        public void SortTrackPointer()
        {
            // Discards any previous turn order and refills it as 0, 1, 2.
            Slots.Instance.trackTurnPointer.Clear();
            Slots.Instance.trackTurnPointer.Add(0);
            Slots.Instance.trackTurnPointer.Add(1);
            Slots.Instance.trackTurnPointer.Add(2);
        }
    }
}
