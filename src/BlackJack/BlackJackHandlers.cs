/*
 * Wraps each blackjack server command as a static call: it builds an SFSObject payload with fixed
 * key names and sends it through SFS.CallExtension, mostly to SFS.currentRoom. The reply goes to
 * the caller's onSuccess or onFailure callback. Nothing here waits for the reply, so callers must
 * act on results inside those callbacks. The hit, stand, split and double calls also clear
 * ConditionalUI.Instance.ButtonPressed right after sending, before any reply arrives.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.LogicLayer;
using Sfs2X.Requests;
using Sfs2X.Util;
using System;
using UnityEngine;

namespace BlackJack
{
    public class BlackJackHandlers : MonoBehaviour
    {
        /// <summary>
        /// Sends all three slot amounts in one request, together with the user, game and client
        /// ids, whichever slots actually hold a bet.
        /// </summary>
        public static void DealHandler(string betType, double slot1DealBet, double slot2DealBet, double slot3DealBet, int userId, int gameId, int clientId, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();
            sFSObject.PutUtfString("betType", betType);
            sFSObject.PutDouble("slot1DealBet", slot1DealBet);
            sFSObject.PutDouble("slot2DealBet", slot2DealBet);
            sFSObject.PutDouble("slot3DealBet", slot3DealBet);
            sFSObject.PutInt("userId", userId);
            sFSObject.PutInt("gameId", gameId);
            sFSObject.PutInt("clientId", clientId);
            SFS.CallExtension("PlayerDeal", sFSObject, SFS.currentRoom, onSuccess, onFailure);

        }

        /// <summary>
        /// betSlot is sent under the key slotNumber, the same key used by stand, split and double.
        /// </summary>
        public static void HitHandler(int betSlot, int slotIndex, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();
            sFSObject.PutInt("slotNumber", betSlot);
            sFSObject.PutInt("slotIndex", slotIndex);
            SFS.CallExtension("PlayerHit", sFSObject, SFS.currentRoom, onSuccess, onFailure);
            // Cleared as soon as the request is sent, not when the reply comes back.
            ConditionalUI.Instance.ButtonPressed = false;
        }

        /// <summary>
        /// Requests the buy_chips item list for the current user. Unlike the other calls, it passes
        /// no room to CallExtension.
        /// </summary>
        public static void GetItemsHandler(Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();
            sFSObject.PutInt("user_id", UserStatics.userId.Value);
            sFSObject.PutUtfString("category", "buy_chips");
            SFS.CallExtension("GetItems", sFSObject, onSuccess, onFailure);
        }

        public static void StandHandler(int betSlot, int slotIndex, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();
            sFSObject.PutInt("slotNumber", betSlot);
            sFSObject.PutInt("slotIndex", slotIndex);
            SFS.CallExtension("PlayerStand", sFSObject, SFS.currentRoom, onSuccess, onFailure);
            ConditionalUI.Instance.ButtonPressed = false;
        }

        /// <summary>
        /// slotIndex is always sent as 0 here, as in DoubleHandler.
        /// </summary>
        public static void SplitCardHandler(int slotNumber, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();
            sFSObject.PutInt("slotNumber", slotNumber);
            sFSObject.PutInt("slotIndex", 0);
            SFS.CallExtension("SplitCard", sFSObject, SFS.currentRoom, onSuccess, onFailure);
            ConditionalUI.Instance.ButtonPressed = false;

        }

        public static void GetUserDetailsHandler(int pclient_id, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();
            sFSObject.PutInt("pclient_id", pclient_id);
            SFS.CallExtension("GetUserDetails", sFSObject, SFS.currentRoom, onSuccess, onFailure);

        }

        /// <summary>
        /// isInsurancetoAll is derived from the first three flags only and is true when all three
        /// are true; for {true, true, false} it is false. The array needs at least three elements
        /// or the index access throws. The full flag array and the slot numbers are sent alongside
        /// it.
        /// </summary>
        public static void InsuranceHandler(bool[] insuranceAllowed, int[] slotNumber, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();

            bool isInsurancetoAll;

            if (insuranceAllowed[0] == true && insuranceAllowed[1] == true && insuranceAllowed[2] == true)
            {
                isInsurancetoAll = true;
            }
            else
            {
                isInsurancetoAll = false;
            }

            sFSObject.PutBool("isInsurancetoAll", isInsurancetoAll);
            sFSObject.PutBoolArray("insuranceAllowed", insuranceAllowed);
            sFSObject.PutIntArray("slotNumber", slotNumber);

            SFS.CallExtension("Insurance", sFSObject, SFS.currentRoom, onSuccess, onFailure);

        }

        /// <summary>
        /// Sends the per-slot even-money choices as given, with no summary flag, unlike
        /// InsuranceHandler.
        /// </summary>
        public static void EvenMoney(bool[] EvenMoneyStatus, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {

            SFSObject sFSObject = new SFSObject();

            sFSObject.PutBoolArray("evenMoneyStatus", EvenMoneyStatus);

            SFS.CallExtension("EvenMoney", sFSObject, SFS.currentRoom, onSuccess, onFailure);
        }

        public static void DoubleHandler(int slotNumber, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();
            sFSObject.PutInt("slotNumber", slotNumber);
            sFSObject.PutInt("slotIndex", 0);
            SFS.CallExtension("doubleBet", sFSObject, SFS.currentRoom, onSuccess, onFailure);
            ConditionalUI.Instance.ButtonPressed = false;
        }


        /// <summary>
        /// Sends an empty payload, so only the command name and room identify the request;
        /// UserLeaveRoom does the same.
        /// </summary>
        public static void Rebet(Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();
            SFS.CallExtension("Rebet", sFSObject, SFS.currentRoom, onSuccess, onFailure);

        }

        public static void UserLeaveRoom(Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();
            SFS.CallExtension("UserLeaveRoom", sFSObject, SFS.currentRoom, onSuccess, onFailure);
        }
        
        /// <summary>
        /// Sends the slot to clear, all three slot amounts and the clearAll flag together in one
        /// payload.
        /// </summary>
        public static void ClearBetHandler(int slotNumber, double slot1DealBet, double slot2DealBet, double slot3DealBet, bool clearAll, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject sFSObject = new SFSObject();

            sFSObject.PutInt("slotNumber", slotNumber);

            sFSObject.PutDouble("slot1DealBet", slot1DealBet);

            sFSObject.PutDouble("slot2DealBet", slot2DealBet);

            sFSObject.PutDouble("slot3DealBet", slot3DealBet);

            sFSObject.PutBool("clearAll", clearAll);

            SFS.CallExtension("ClearBet", sFSObject, SFS.currentRoom, onSuccess, onFailure);
        }
    }
}
