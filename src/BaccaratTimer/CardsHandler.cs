using System.Collections.Generic;
using UnityEngine;

namespace BaccaratTimer
{
    /// <summary>
    /// Maps card indexes from the server to sprites; the last enabled instance becomes the static
    /// instance.
    /// </summary>
    public class CardsHandler : MonoBehaviour
    {
       public static CardsHandler instance;
       public List<Sprite> images;
      
        void OnEnable()
        {
            instance = this;
        }
        
        /// <summary>
        /// An index outside the sprite list throws.
        /// </summary>
        public Sprite getCardSprite(int index)
        {
            return images[index];
        }

        public void cardAssignment()
        {
            CardAnimPositions._card.allocateCard();
        }
    }
}
