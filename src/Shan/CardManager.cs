/*
 * Maps numeric card codes to sprites. The last enabled instance becomes the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Shan
{
    public class CardManager : MonoBehaviour
    {
        public static CardManager instance;
        public List<Sprite> cards = new List<Sprite>();
        public List<Sprite> cardBottom = new List<Sprite>();

        private void OnEnable()
        {
            instance = this;
        }

        public Sprite getCard(string cardIndex)
        {

            // The code is parsed as an int index, so "5" returns cards[5]; a code that is not a
            // number or is out of range throws.
            return cards[int.Parse(cardIndex)];
        }

        public Sprite getCardBottom(string cardIndex)
        {

            return cardBottom[int.Parse(cardIndex)];
        }
    }
}
