using System.Collections.Generic;
using UnityEngine;
using BlackJack;
using UnityEngine.UI;

namespace BlackJack
{
    /// <summary>
    /// Scene-wide holder for chip denominations and their prefabs; CoinArray and CoinPrefabs are
    /// matched by index.
    /// </summary>
    public class AddCoin : MonoBehaviour
    {

        private static AddCoin instance;

        // List of Available coin values you can use
        public int[] CoinArray = new int[] { 25, 100, 200, 500, 1000,5000 };


        // List of Coins prefabs, one per coin value
        public GameObject[] CoinPrefabs = new GameObject[6];

        /// <summary>
        /// Finds the instance lazily on first access; it returns null if no AddCoin is in the
        /// scene.
        /// </summary>
        public static AddCoin Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<AddCoin>();
                }

                return instance;
            }
        }
    }
}
