/*
 * On start, seeds the balance text, BaccaratBets' local balance and GameUI.Balance from the user's
 * real money. It also zeroes the win and play texts, stores the user id and empties any current
 * chips on all three sides.
 */
using UnityEngine;

namespace BaccaratTimer
{
    public class BaccaratUsserDetails : MonoBehaviour
    {
        public static int _userId;
        // Start is called before the first frame update
         
        void Start()
        {
            GameUI._GameUIInstance.playerBalance.text = UserStatics.realMoney.Value.ToString();
            BaccaratBets.setPlayerBalance = UserStatics.realMoney.Value;
            GameUI._GameUIInstance.playerWin.text = "0";
            GameUI._GameUIInstance.playText.text = "0";
            GameUI.Balance = UserStatics.realMoney.Value;
            _userId = UserStatics.userId.Value;
            BaccaratBets.PlayerCategory.betStorage.Clear();
            BaccaratBets.bankerCategory.betStorage.Clear();
            BaccaratBets.TieCategory.betStorage.Clear();
        }
    }
}
