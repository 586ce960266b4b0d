/*
 * Routes the chip and card animations to one of the player's three betting slots and tracks which
 * bet slots have been chosen. Other scripts reach the single instance through Instance and call
 * SetCoinAndCardDestination with a slot index each time a slot is picked. That method writes the
 * chosen slot's positions and objects into CardAnimPositions and CoinsAnimations, and swaps the
 * card slot's frame image for its highlight. It also records the bet slot in the trackPrev stack
 * and in the prevBetSlots pick-order list. SlotsClear empties only the stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BlackJack
{
    public class Slots : MonoBehaviour
    {
        private static Slots instance;

 

        public Sprite normalCardSprite;
        public Sprite normalBetSprite;
        public Sprite highLightCardSprite;



        GameObject prevCardSlot;
        GameObject prevBetSlot;

        public GameObject[] CardSlot = new GameObject[3];
        public GameObject[] BetSlot = new GameObject[3];
        public Text[] slotHandValue = new Text[3];

        public List<GameObject> playerSlotCardToBeDistributed = new List<GameObject>();


        public GameObject[] CardHighLightSlot = new GameObject[3];

        public GameObject[] highLightBetButton = new GameObject[3];


        List<GameObject> prevBetSlots = new List<GameObject>();
        List<GameObject> trackPrevSlots = new List<GameObject>();
        List<GameObject> trackPrevCardSlots = new List<GameObject>();
        public List<int> trackTurnPointer = new List<int>();

        public Stack<GameObject> trackPrev = new Stack<GameObject>();

        /// <summary>
        /// Found lazily with FindObjectOfType on first access and then cached; it stays null if no
        /// Slots object is loaded.
        /// </summary>
        public static Slots Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<Slots>();
                }
                return instance;
            }
        }

        private void Start()
        {
            // Queues the card slots in index order 0, 1, 2.
            Instance.playerSlotCardToBeDistributed.Add(Instance.CardSlot[0]);
            Instance.playerSlotCardToBeDistributed.Add(Instance.CardSlot[1]);
            Instance.playerSlotCardToBeDistributed.Add(Instance.CardSlot[2]);
        }
        /// <summary>
        /// indexOfSlots indexes CardSlot, BetSlot and CardHighLightSlot alike, so it must be valid
        /// in all three; nothing happens unless the coin animation's run flag is set.
        /// </summary>
        public void SetCoinAndCardDestination(int indexOfSlots)
        {
            if (CoinsAnimations.Instance.run)
            { Debug.Log("..........");
                CardAnimPositions.Instance.endTransform = CardSlot[indexOfSlots].transform.position;
                CardAnimPositions.Instance.target = CardSlot[indexOfSlots];
                
                  // The stack keeps one entry per bet slot, so picking the same slot twice pushes
                  // it only once.
                  if(! trackPrev.Contains(BetSlot[indexOfSlots]))
                {
                    trackPrev.Push(BetSlot[indexOfSlots]);
                }

                CoinsAnimations.Instance.endTransform = BetSlot[indexOfSlots].transform.position;
                CoinsAnimations.Instance.target = BetSlot[indexOfSlots];

                if (prevBetSlot != null)
                {
                    prevBetSlot.transform.GetComponent<Image>().sprite = normalBetSprite;
                }



                (CardSlot[indexOfSlots].transform.parent.GetComponent<Image>()).enabled = false;
                CardHighLightSlot[indexOfSlots].GetComponent<Image>().enabled = true;

                prevCardSlot = CardSlot[indexOfSlots];


                if (prevBetSlots.Count != 0)
                {


                    if (!prevBetSlots.Contains(BetSlot[indexOfSlots]))
                    {
                        prevBetSlots.Add(BetSlot[indexOfSlots]);
                    }

                    else if (prevBetSlots.Contains(BetSlot[indexOfSlots]) && (prevBetSlots[prevBetSlots.Count - 1] != BetSlot[indexOfSlots]))
                    {
                        // Moves a repeated slot to the end so the list stays in pick order with
                        // the latest last: with [B0, B1, B2], picking slot 0 gives [B1, B2, B0],
                        // while picking B2 there changes nothing.
                        List<GameObject> tempList = new List<GameObject>();
                        foreach (GameObject bet in prevBetSlots)
                        {
                            if (bet != BetSlot[indexOfSlots])
                            {
                                tempList.Add(bet);
                            }
                        }
                        tempList.Add(BetSlot[indexOfSlots]);
                        prevBetSlots.Clear();
                        foreach(GameObject bet in tempList)
                        {
                            prevBetSlots.Add(bet);
                        }
                    }

                }
                else if (prevBetSlots.Count == 0)
                {
                    // The first pick seeds both the single-slot reference and the ordered list.
                    prevBetSlot = BetSlot[indexOfSlots];
                    prevBetSlots.Add(BetSlot[indexOfSlots]);

                }


            }


        }
        public void SlotsClear()
        {
            trackPrev.Clear();
        }
    }
}
