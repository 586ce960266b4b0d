/*
 * Static helpers that pack request values into an SFSObject under fixed keys and send it to the
 * server as the "SlotSpin" or "History" extension command. Each passes the caller's success and
 * failure callbacks straight through to SFS.CallExtension. The key names and command strings must
 * match what the server reads. UISLotManager calls the history helper and handles its reply.
 */
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;


public class slothandlers : MonoBehaviour
{
   

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    private void Update()
    {
    }

    //Handles the slot spin button click

    public static void OnSpinButtonCLickHandler(double totalbet, int betLines, double betOnOneLine, int clientId, int gameId, int userId, System.Action<SFSObject, Sfs2X.Entities.Room> OnSuccess, System.Action<string> OnFailure)
    {

        SFSObject objOut = new SFSObject();
        objOut.PutDouble("totalbet", totalbet);
        objOut.PutInt("betLines", betLines);
        objOut.PutDouble("betOnOneLine", betOnOneLine);
        objOut.PutInt("clientId", clientId);
        objOut.PutInt("gameId", gameId);
        objOut.PutInt("userId", userId);
        SFS.CallExtension("SlotSpin", objOut, OnSuccess, OnFailure);

    }
  

    //Handles the History button click
    public static void OnHistoryClickHandler(int clientId, int gameId, int userId, System.Action<SFSObject, Sfs2X.Entities.Room> OnSuccess, System.Action<string> OnFailure)
    {
        SFSObject objOut = new SFSObject();
        objOut.PutInt("clientId", clientId);
        objOut.PutInt("gameId", gameId);
        objOut.PutInt("userId", userId);
        SFS.CallExtension("History", objOut, OnSuccess, OnFailure);
    }

    
}
