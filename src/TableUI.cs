/*
 * Drives the table scene's seat layout and a few popups. OnEnable publishes this object as the
 * static instance and calls SetPlayerSeat. SetPlayerSeat uses GameStatics.maxSeatnumber to pick
 * the matching seat container, seat-selection container and player-position parent through the
 * three Get methods, and shows them. CreateSeatObject then clones refSeatObject onto the child
 * positions of that chosen parent, so it depends on SetPlayerSeat having run first. Escape opens
 * the exit popup, and the exit and leave-room handlers load other scenes.
 */
using Sfs2X.Entities.Data;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


//THIS SCRIPT IS USED FOR UPDATING UI OF THE SCENE
public class TableUI : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable, so it refers to whichever TableUI was enabled last.
    /// </summary>
    public static TableUI instance;
    public Transform tableMidPosition;

    
    //PLAYERSEATCONTAINOR
    [Header("Main Seat Containor")]

    public GameObject seatContainor;
    /// <summary>
    /// Holds the currently chosen layout; SetPlayerSeat replaces this and seatContainor with the
    /// pair for the current seat count and hides the previous pair.
    /// </summary>
    public GameObject selectSeatContainor;
    public Transform seatContainorPos;


    [Header("Seat Containor of Two")]

    public GameObject seatContainorOfTwo;
    public GameObject selectSeatContainorOfTwo;

    [Header("Seat Containor of Three")]

    public GameObject seatContainorOfThree;
    public GameObject selectSeatContainorOfThree;

    [Header("Seat Containor of Four")]

    public GameObject seatContainorOfFour;
    public GameObject selectSeatContainorOfFour;

    [Header("Seat Containor of Five")]

    public GameObject seatContainorOfFive;
    public GameObject selectSeatContainorOfFive;

    [Header("Seat Containor of Six")]

    public GameObject seatContainorOfSix;
    public GameObject selectSeatContainorOfSix;

    //TIMER PROPERTIES
    [Header("Pop UPS")]
    public GameObject drawDealtPopUp;
    public float timer;

    //INSUFFICIENT FUNDS
    public GameObject inSufficentBalancePopUp;
    public Text inSufficentBalanceText;

    //INVALID BET
    public GameObject invalidBet;
    public Text inValidBetText;


    //SESSION ID
    public Text sesionIdText;

    [Header("Player positions")]
    //Player Positions
    public Transform player6Pos;
    public Transform player5Pos;
    public Transform player4Pos;
    public Transform player3Pos;
    public Transform player2Pos;


    [Header("Seating Referance Object")]
    //ParentReference
    public GameObject refSeatObject;
    public GameObject parentSeatContainor;


    [Header("Connection Lost")]
    //connectionLost
    public GameObject connectionLostPopUp;

    [Header("Exit Popup")]
    //ExitPop
    public GameObject ExitPopUp;

    [Header("TableName")]
    //tableDetails
    public Text tableNameText;

    private void OnEnable()
    {
        //ASSIGNING INSTANCCE TO THIS SCRIPT
        instance = this;

        SetPlayerSeat();





    }

    public void SetPlayerSeat()
    {
        // The layout of an earlier seat count is hidden, so only one layout shows.
        if (seatContainor != null && seatContainor != GetSeatContainor(GameStatics.maxSeatnumber)) seatContainor.SetActive(false);
        if (selectSeatContainor != null && selectSeatContainor != GetSelectSeatContainor(GameStatics.maxSeatnumber)) selectSeatContainor.SetActive(false);
        // For example, maxSeatnumber 4 selects seatContainorOfFour, selectSeatContainorOfFour and
        // player4Pos; a value outside 2 to 6 makes all three null, and the SetActive calls below
        // then throw.
        seatContainor = GetSeatContainor(GameStatics.maxSeatnumber);
        selectSeatContainor = GetSelectSeatContainor(GameStatics.maxSeatnumber);
        seatContainorPos = GetPlayerPos(GameStatics.maxSeatnumber);

        //ASSGNING ACTIVITY FOR SEAT CONTANINOR
        seatContainor.SetActive(true);
        selectSeatContainor.SetActive(true);


    }


    //CREATING A SEAT OBJ 
    public void CreateSeatObject(int number)
    {
        // Seat i is placed at child i of seatContainorPos, so that parent needs at least number
        // children; the world position is set after parenting, overriding the prefab's local
        // placement.
        for (int i = 0; i < number; i++)
        {
            GameObject newObject = Instantiate(refSeatObject);
            newObject.transform.SetParent(parentSeatContainor.transform, false);
            newObject.transform.position = seatContainorPos.transform.GetChild(i).position;

        }

    }

    /// <summary>
    /// Maps a seat count of 2 to 6 to its layout object, and any other count returns null;
    /// GetSelectSeatContainor and GetPlayerPos follow the same mapping.
    /// </summary>
    public GameObject GetSeatContainor(int number)
    {

        GameObject seat = null;
        switch (number)
        {


            case 2:
                seat = seatContainorOfTwo;
                break;

            case 3:
                seat = seatContainorOfThree;
                break;
            case 4:
                seat = seatContainorOfFour;
                break;

            case 5:
                seat = seatContainorOfFive;
                break;


            case 6:
                seat = seatContainorOfSix;
                break;

            default:
                break;

        }

        return seat;
    }

    public GameObject GetSelectSeatContainor(int number)
    {

        GameObject seat = null;
        switch (number)
        {

            case 2:
                seat = selectSeatContainorOfTwo;
                break;

            case 3:
                seat = selectSeatContainorOfThree;
                break;

            case 4:
                seat = selectSeatContainorOfFour;
                break;

            case 5:
                seat = selectSeatContainorOfFive;
                break;

            case 6:
                seat = selectSeatContainorOfSix;
                break;

            default:
                break;

        }

        return seat;
    }


    public Transform GetPlayerPos(int number)
    {

        Transform pos = null;
        switch (number)
        {

            case 2:
                pos = player2Pos;
                break;

            case 3:
                pos = player3Pos;
                break;

            case 4:
                pos = player4Pos;
                break;

            case 5:
                pos = player5Pos;
                break;

            case 6:
                pos = player6Pos;
                break;


            default:
                break;

        }

        return pos;
    }

    private void Update()
    {

        // Checked every frame, but only the key-down frame triggers; the popup is only shown here,
        // never hidden.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitPopUp.SetActive(true);
        }
    }

    public void ExitYes()
    {
        // Loads the Shan lobby asynchronously in single mode, replacing this scene when it
        // finishes; no room is left first.
        SceneManager.LoadSceneAsync(GameStatics.ShanLobbyScene);
    }

    public void OnLeaveRoomAtInvalid()
    {
        // The lobby scene loads only from the success callback, so on failure the player stays
        // here and the error is only logged.
        SFS.LeaveRoom(
             SFS.currentRoom,
             () =>
             {
                 SceneManager.LoadSceneAsync(GameStatics.LobbyScene);
             },
                     (error) =>
                     {
                         Debug.Log("Error while leaving room!!");
                     }
 );
    }
}
