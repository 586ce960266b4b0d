/*
 * Refreshes the user's real-money balance from the server and merges overlapping requests into one
 * fetch. While the object is enabled, each SFSGameLobby.Connected event triggers a sync. Callers
 * that join during a fetch are queued and notified together when it ends.
 */
using System;
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
public class UserProfileSync : MonoBehaviour
{
	void OnEnable()
	{
		SFSGameLobby.Connected += Sync;
	}

	void OnDisable()
	{
		SFSGameLobby.Connected -= Sync;
	}

	public static void Sync() { Sync(null, null); }
    public static void Sync(Action onSuccess, Action onFailure)
    {
		onSuccessCallbacks += onSuccess;
		onFailureCallbacks += onFailure;

		// Callbacks are combined before this check, so a caller arriving mid-fetch is still
		// notified by the running request.
		if(fetching)
			return;
		
		fetching = true;
		LoadingIndicator.StaticInstance.AddProccess("gProfile", LoadingIndicator.LoadingMessage.HIDDEN);
		GameHandlers.User.GetUserDetails(OnUpdateBalance, OnUpdateBalanceFail);
    }

	static void OnUpdateBalance(SFSObject dataObj, Sfs2X.Entities.Room room)
	{
		LoadingIndicator.StaticInstance.RemoveProccess("gProfile");
		// real_money is read as a double. Callbacks run before both lists are cleared and fetching
		// is reset.
		UserStatics.realMoney.Value = dataObj.GetDouble("real_money");
		if(onSuccessCallbacks != null) onSuccessCallbacks();
		onSuccessCallbacks = null;
		onFailureCallbacks = null;
		fetching = false;
	}

	static void OnUpdateBalanceFail(string error)
	{
		LoadingIndicator.StaticInstance.RemoveProccess("gProfile");
        if (onFailureCallbacks != null) onFailureCallbacks();
            onSuccessCallbacks = null;
        onFailureCallbacks = null;
        fetching = false;
	}

    

    private static bool fetching = false;
    //Store the calls which are waiting for sync to complete
    private static Action onSuccessCallbacks, onFailureCallbacks; 
}
