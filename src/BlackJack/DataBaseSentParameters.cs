using BlackJack;
using System.Collections.Generic;
using UnityEngine;

namespace BlackJack
{
    public class DataBaseSentParameters : MonoBehaviour
    {
        private static DataBaseSentParameters instance;

        ///Add all parameters into this
        public List<string> dataBaseParameters = new List<string>();

        public static DataBaseSentParameters Instance
        {
            get
            {
                // The first read while the cached instance is null searches the scene; it stays
                // null if no such component exists.
                if (instance == null)
                {
                    instance = FindObjectOfType<DataBaseSentParameters>();
                }

                return instance;
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
