using UnityEngine;

namespace BlackJack
{
    /// <summary>
    /// Has no behaviour and implements no click handler.
    /// </summary>
    public class DoubleButtonIPointer : MonoBehaviour
    {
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
