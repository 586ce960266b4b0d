/*
 * Holds the shared state of a blackjack round in one Unity component that other scripts reach
 * through the lazy Instance property. That state covers the player's and dealer's cards, per-slot
 * flags and amounts for up to three betting slots, split, double, insurance and even-money
 * results, and the coin GameObjects spawned for splits and doubles. Start allocates the arrays
 * that have no field initializer. BlackJackStatsClear puts the round state back to its starting
 * values and destroys the spawned coins. On quit it logs out and disconnects through SFS.
 */
using UnityEngine;
namespace BlackJack
{
    using System.Collections.Generic;

    public class BlackJackStatics : MonoBehaviour
    {
        //Create a Singleton Instance.  You can access any data on this class by
        //creating a reference to it using: YourClass inst = BlackJackStatics.Instance;
        static BlackJackStatics instance;
        /// <summary>
        /// Returns null when no BlackJackStatics exists in the loaded scenes. A destroyed component
        /// compares equal to null under Unity's overloaded equality, so the getter searches the
        /// scene again rather than returning the dead object.
        /// </summary>
        public static BlackJackStatics Instance    
        { 
            get { 
                if(instance == null) { 
                    instance = FindObjectOfType<BlackJackStatics>();
                } 
                return instance; 
            } 
        }
        public List<int> playerCards = new List<int>();
        /// <summary>
        /// Hand totals are kept as strings, one per slot, and BlackJackStatsClear resets each one
        /// to "0" rather than to empty.
        /// </summary>
        public string[] slotHandValue = new string[3];
        public List<int> dealerCards = new List<int>();
        public int dealerCardsCount;
        public int dealerHandValue;
        public bool isHitAllowed;
        public bool isStand;
        public bool isSplit;
        public bool isDouble;
        public bool isbust1;
        public bool isbust2;
        public bool isbust3;
        /// <summary>
        /// Arrays of length 3 are indexed by betting slot, 0 to 2. An index of 3 or more throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int[] insuranceSlot = new int[3];
        public double[] insuranceAmt = new double[3];
        public double[] EvenAmt = new double[3];
        public int insuranceSlotNumber;
        public int doubleSlotNumber;
        public int splitSlotNumber;
        public int standSlotNumber;
        public int standSlotIndex;
        public int hitSlotIndex;
        public bool[] split = new bool[3];
        public bool[] isdouble = new bool[3];
        public bool[] ishit = new bool[3];
        public bool newGame;
        public bool rebet;
        public bool splitClicked;
        public int splitTurn;
        /// <summary>
        /// Has no initializer, so it stays null until Start runs. BlackJackStatsClear allocates a
        /// new array, which also gives all three entries the value false.
        /// </summary>
        public bool[] splitFirst;
        public double[] winAmt = new double[3];
        public bool isDealerBust;
        public bool[] playerWonSlot = new bool[3];
        public bool isDealerWin;
        public bool playerIsHitting;
        /// <summary>
        /// Static, so it is shared by every instance and survives scene reloads.
        /// BlackJackStatsClear does not reset it.
        /// </summary>
        public static double real_money;
        public double winAmtDelay = 0;
        public bool rebetClicked;
        public bool dealerBlackjack;
        public bool Yes_Bet;
        public bool isSplitting;
        public int splitIndex;
        public int totalCountInSplit;
        public string firstSlot1SplitCardsvalue;
        public string firstSlot2SplitCardsvalue;
        public bool[] pushOnSlots = new bool[3];
        public bool once;
        public bool isWinner;
        public bool isDealerHit;
        public bool alreadySplit;
        public bool[] insuranceWon = new bool[3];
        public double[] insuranceWonAmt = new double[3];
        public List<string> dealerPoints = new List<string>();
        public bool[] isInsured = new bool[3];
        public bool[] splitDone = new bool[3];
        public bool Animation = false;
        public bool[] isInsurancetoAll = new bool[3];
        public bool[] evenMoneyStatus = new bool[3];
        public bool[] evenMoneyAuto = new bool[3];
        public double[] insuranceBets = new double[3];
        
        /// <summary>
        /// These six arrays are null until Start gives each one two entries, one for each hand that
        /// a split slot produces.
        /// </summary>
        public bool[] playerWin1Split;
        public bool[] playerWin2Split;
        public bool[] playerWin3Split;
        public double[] playerWin1Amt;
        public double[] playerWin2Amt;
        public double[] playerWin3Amt;

        public bool allBlackJack;
        public bool isEvenMoney;

        /// <summary>
        /// LIFO store of slot indexes, emptied at every clear. The last index pushed is the first
        /// one popped.
        /// </summary>
        public Stack<int> splitIndexes = new Stack<int>();

        public bool[] splitWon1; // New array for splitWon1
        public double[] splitWonAmt1; // New array for splitWonAmt1
        public bool[] splitPush1; // New array for splitPush1

        public bool[] splitWon2; // New array for splitWon2
        public double[] splitWonAmt2; // New array for splitWonAmt2
        public bool[] splitPush2; // New array for splitPush2


        public bool[] splitWon3; // New array for splitWon3
        public double[] splitWonAmt3; // New array for splitWonAmt3
        public bool[] splitPush3; // New array for splitPush3
        
        public bool splitStand21FirstSlot;
        public bool splitStand21SecondSlot;

        /// <summary>
        /// Coins instantiated for split and double bets are tracked here so the clear method can
        /// destroy them between rounds.
        /// </summary>
        public List<GameObject> splitCoins1 = new List<GameObject>();
        public List<GameObject> splitCoins2 = new List<GameObject>();
        public List<GameObject> splitCoins3 = new List<GameObject>();
        public List<GameObject> doubleCoins = new List<GameObject>();

        public double[] evenMoney = new double[3];
        
        // Start is called before the first frame update
        void Start()
        {
            playerWin1Split = new bool[2];
            playerWin2Split = new bool[2];
            playerWin3Split = new bool[2];
            playerWin1Amt = new double[2];
            playerWin2Amt = new double[2];
            playerWin3Amt = new double[2];
            isInsurancetoAll = new bool[3];
            splitFirst = new bool[3];
        }

        /// <summary>
        /// Resets per-round state at the end of a hand or before a new one. Fields it does not
        /// touch keep their values across rounds, among them insuranceBets, evenMoneyStatus,
        /// evenMoneyAuto, the split win arrays, splitTurn, rebet and newGame.
        /// </summary>
        public void BlackJackStatsClear()
        {
            winAmtDelay = 0;
            splitStand21FirstSlot = false;
            splitStand21SecondSlot = false;
            evenMoney[0] = 0;
            evenMoney[1] = 0;
            evenMoney[2] = 0;
            EvenAmt[0] = 0;
            EvenAmt[1] = 0;
            EvenAmt[2] = 0;
            isEvenMoney = false;
            allBlackJack = false;
            // Each coin must be destroyed before its list is cleared below. Clearing first would
            // drop the only references and leave the coins in the scene. Unity carries out the
            // destruction at the end of the current frame.
            foreach (GameObject coin in splitCoins1)
            {
                Destroy(coin);
            }

            foreach (GameObject coin in splitCoins2)
            {
                Destroy(coin);
            }

            foreach (GameObject coin in splitCoins3)
            {
                Destroy(coin);
            }

            foreach (GameObject coin in doubleCoins)
            {
                Destroy(coin);
            }
            Animation = false;
            splitCoins1.Clear();
            splitCoins2.Clear();
            splitCoins3.Clear();
            doubleCoins.Clear();
            splitIndexes.Clear();
            // -1 means no slot is selected, because 0 is a valid slot index.
            standSlotIndex = -1;
            hitSlotIndex = -1;
            alreadySplit = false;
            // Allocating a new array already sets every element to false, so the three assignments
            // that follow change nothing.
            isInsurancetoAll = new bool[3];
            isInsurancetoAll[0] = false;
            isInsurancetoAll[1] = false;
            isInsurancetoAll[2] = false;
            insuranceSlot[0] = 0;
            insuranceSlot[1] = 0;
            insuranceSlot[2] = 0;
            isInsured[0] = false;
            isInsured[1] = false;
            isInsured[2] = false;
            isDealerHit = false;
            splitDone[0] = false;
            splitDone[1] = false;
            splitDone[2] = false;
            isWinner = false;
            once = false;
            // The per-slot split card values become empty strings rather than null, so string
            // methods called on them afterwards do not throw.
            firstSlot1SplitCardsvalue = string.Empty;
            firstSlot2SplitCardsvalue = string.Empty;
            totalCountInSplit = 0;
            isSplitting = false;
            insuranceWon[0] = false;
            insuranceWon[1] = false;
            insuranceWon[2] = false;
            insuranceWonAmt[0] = 0;
            insuranceWonAmt[1] = 0;
            insuranceWonAmt[2] = 0;
            dealerPoints.Clear();
            Yes_Bet = false;
            pushOnSlots[0] = false;
            pushOnSlots[1] = false;
            pushOnSlots[2] = false;
            playerCards.Clear();
            slotHandValue[0] = "0";
            slotHandValue[1] = "0";
            slotHandValue[2] = "0";
            dealerCards.Clear();
            dealerHandValue = 0;
            isHitAllowed = false;
            isStand = false;
            isSplit = false;
            isDouble = false;
            doubleSlotNumber = 0;
            standSlotNumber = 0;
            dealerCardsCount = 0;
            insuranceAmt[0] = 0;
            insuranceAmt[1] = 0;
            insuranceAmt[2] = 0;
            split[0] = false;
            split[1] = false;
            split[2] = false;
            splitSlotNumber = 0;
            isbust1 = false;
            isbust2 = false;
            isbust3 = false;
            isdouble[0] = false;
            isdouble[1] = false;
            isdouble[2] = false;
            ishit[0] = false;
            ishit[1] = false;
            ishit[2] = false;
            splitClicked = false;
            // Allocates a new array rather than clearing the old one in place. Any script still
            // holding the old array will not see this reset.
            splitFirst = new bool[3];
            winAmt[0] = 0;
            winAmt[1] = 0;
            winAmt[2] = 0;
            isDealerBust = false;
            playerWonSlot[0] = false;
            playerWonSlot[1] = false;
            playerWonSlot[2] = false;
            isDealerWin = false;
            playerIsHitting = false;
            dealerBlackjack = false;
            splitIndex = 0;
        }

        /// <summary>
        /// Unity calls this on every MonoBehaviour when the application quits, and in the editor
        /// when play mode stops.
        /// </summary>
        public void OnApplicationQuit()
        {
            // Logout is called before Disconnect, and both receive null for every argument.
            SFS.Logout(null, null);
            SFS.Disconnect(null);
        }
    }
}
