/*
 * Component holding a list of coin objects for one slot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BlackJack
{
    public class BetSlots : MonoBehaviour
    {

        public List<GameObject> coinStack = new List<GameObject>();
    }
}
