/*
 * Declares a MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;

namespace BlackJack
{
    public class BetMultiplier : MonoBehaviour
    {
    }

}
