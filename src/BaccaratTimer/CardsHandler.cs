/*
 * Maps a card index from the server to a sprite in the inspector-filled images list; the index
 * must lie within the list. The most recently enabled instance becomes the static one, and
 * cardAssignment starts the deal animation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BaccaratTimer
{
    public class CardsHandler : MonoBehaviour
    {
       public static CardsHandler instance;
       public List<Sprite> images;
      
        void OnEnable()
        {
            instance = this;
        }
        
        public Sprite getCardSprite(int index)
        {
            return images[index];
        }

        // The BlackJack table looks cards up as CardManager.Instance.CurrentCard(id).
        public static CardsHandler Instance { get { return instance; } }
        public Sprite CurrentCard(int index) { return getCardSprite(index); }

        public void cardAssignment()
        {
            CardAnimPositions._card.allocateCard();
        }
    }
}
