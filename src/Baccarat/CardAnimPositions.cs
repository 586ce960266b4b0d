/*
 * Deals the round's cards on screen. A coroutine makes three passes, each offering one player card
 * and then one banker card. Each card is copied from a template and flown from a start point,
 * through an intermediate point, into its slot, and the matching score text is updated. Card
 * indexes come from GameUI's static arrays and scores from backendData, so both must be filled
 * before allocateCard runs. After the passes it waits, then hands the winner string to
 * WinnerStack. Each flight is two legs of Position, Scale and Eulers objects kept in shared
 * fields, so every new card replaces the previous card's references.
 */
using Interpolate;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace Baccarat
{
    public class CardAnimPositions : MonoBehaviour
    {
        /// <summary>
        /// Cache behind _card, filled on first access.
        /// </summary>
        private static CardAnimPositions card;
        public GameObject[] IntermediatePositionP;
        public GameObject cardHolder;
        public GameObject StartPosition;

        public GameObject[] IntermediatePositionB;
        public float duration;
        public bool local;
        public Vector3 startAngle;
        public Vector3 endAngle;
        public Vector3 intermediateAngle;
        public Vector3 startScale;
        public Vector3 endScale;
        public Vector3 intermediateScaling;
        Position newPosObj;
        Scale newScaleObj;
        Eulers newEulerObj;
        /// <summary>
        /// Returns the cached instance and searches the scene with FindObjectOfType only while the
        /// cache is null; with no CardAnimPositions in the scene it stays null.
        /// </summary>
        public static CardAnimPositions _card
        {
            get
            {
                if (card == null)
                {
                    card = FindObjectOfType<CardAnimPositions>();
                }
                return card;
            }
        }
        IEnumerator anim()
        {


            // The waits are fixed whether or not a card is dealt: 1 s after each player slot and
            // 0.5 s after each banker slot, so three passes take 4.5 s, and with the final 1 s,
            // declareWinner runs 5.5 s after the start.
            for (int i = 0; i < 3; i++)
            {

                Debug.Log("i***********************************" + i);

                // The count check skips slots beyond the cards received; for example, a
                // PlayerCardIndexCOunt of 2 leaves slot 2 empty. The shown score is
                // playerScore[i], so the score array needs an entry for each dealt card.
                if (i < GameUI.PlayerCardIndexCOunt && !string.IsNullOrEmpty(GameUI.PlayerCardIndex[i]))
                {
                    instantiateObject(cardHolder, StartPosition, IntermediatePositionP[i], GameUI._GameUIInstance.playerCardParent[i], GameUI.PlayerCardIndex[i]);
                    GameUI._GameUIInstance.PlayerScore.SetActive(true);
                    GameUI._GameUIInstance.PlayerScoreText.enabled = true;
                    GameUI._GameUIInstance.PlayerScoreText.text = backendData.playerScore[i].ToString();
                }
                yield return new WaitForSeconds(1);



                // Same rule as the player side, using the banker arrays and the banker slot
                // parents.
                if (i < GameUI.BankerCardIndexCOunt && !string.IsNullOrEmpty(GameUI.BankerCardIndex[i]))
                {
                    instantiateObject(cardHolder, StartPosition, IntermediatePositionB[i], GameUI._GameUIInstance.bankerCardParent[i], GameUI.BankerCardIndex[i]);
                    GameUI._GameUIInstance.BankerScore.SetActive(true);
                    GameUI._GameUIInstance.BankerScoreText.enabled = true;
                    GameUI._GameUIInstance.BankerScoreText.text = backendData.bankerScore[i].ToString();
                }
                else
                {
                    Debug.Log("i <= GameUI.BankerCardIndex.Length = >" + GameUI.BankerCardIndex.Length);
                }
                yield return new WaitForSeconds(0.5f);

            }
            yield return new WaitForSeconds(1);
            // Runs only after every card coroutine has had time to finish, because each card takes
            // two 0.5 s legs.
            WinnerStack._instanceWinnerStack.declareWinner(backendData.gameWin);
        }
        public void allocateCard()
        {
            // Every call starts an independent coroutine, so two calls would run two overlapping
            // deals.
            StartCoroutine(anim());
        }
        public void instantiateObject(GameObject Obj, GameObject StartPosition, GameObject IntermediatePosition, GameObject EndPosition, string spriteIndex)       // This method sets the card sprite by index & instantiates the gameobject
        {
            // The sprite is set on the template before Instantiate so the copy carries it; the
            // template keeps the last card's sprite.
            Obj.GetComponent<Image>().sprite = CardsHandler.instance.getCardSprite(spriteIndex);
            GameObject obj = Instantiate(Obj);
            // Passing false keeps the copy's local layout relative to the slot instead of
            // preserving its world position.
            obj.transform.SetParent(EndPosition.transform, false);
            StartCoroutine(CardAnimaion(obj, StartPosition.transform, IntermediatePosition.transform, EndPosition.transform, 0.5f));
        }
        /// <summary>
        /// Leg one goes from start to mid while scale moves from startScale to intermediateScaling
        /// and angle from startAngle to intermediateAngle; leg two goes from mid to end toward
        /// endScale and endAngle. Positions are world positions read when each leg begins.
        /// </summary>
        IEnumerator CardAnimaion(GameObject animObj, Transform startPos, Transform midPos, Transform endPos, float duration)
        {
            newPosObj = new Position(animObj.transform, startPos.position, midPos.position, duration);
            newScaleObj = new Scale(animObj.transform, startScale, intermediateScaling, duration);
            newEulerObj = new Eulers(animObj.transform, startAngle, intermediateAngle, duration);
            yield return new WaitForSeconds(duration);

            // A stored "sound" key means muted: the deal sound plays between the two legs only
            // when the key is absent.
            if (!PlayerPrefs.HasKey("sound"))
            {
                AudioPlayer.PlaySFX("card_delt", 0);

            }
            newPosObj = new Position(animObj.transform, midPos.position, endPos.position, duration);
            newScaleObj = new Scale(animObj.transform, intermediateScaling, endScale, duration);
            newEulerObj = new Eulers(animObj.transform, intermediateAngle, endAngle, duration);

            yield return new WaitForSeconds(duration);
        }
    }
}
