/*
 * Holds the card sprite list, publishes itself as the static instance on enable, and forwards deal
 * requests to CardAnimPositions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Baccarat
{
    public class CardsHandler : MonoBehaviour
    {
        public static CardsHandler instance;
        public List<Sprite> images;
        private void OnEnable()
        {
            instance = this;
        }
        public Sprite getCardSprite(string index)
        {
            // The index must be numeric text within the list's range; int.Parse throws on other
            // text and the list indexer throws when out of range.
            int ind = int.Parse(index);
            return images[ind];
        }
        public void cardAssignment() // This method starts dealing the cards
        {
            CardAnimPositions._card.allocateCard();

        }

    }
}
