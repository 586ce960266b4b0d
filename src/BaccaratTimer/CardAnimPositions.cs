/*
 * Plays the deal. allocateCard starts a coroutine that alternates player and banker cards for up
 * to three rounds, drawing each side only while its index count from the Cards reply allows, and
 * then has WinnerStack declare backendData.gameWin. Each card is cloned from cardHolder and moved
 * in two legs, from the start to an intermediate point and on to its slot, with scale and rotation
 * interpolated alongside. The singleton is found lazily through _card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace BaccaratTimer {
    public class CardAnimPositions : MonoBehaviour
    {

        static CardAnimPositions card;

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

        Interpolate.Position newPosObj;
        Interpolate.Scale newScaleObj;
        Interpolate.Eulers newEulerObj;


        /// <summary>
        /// Finds the component in the scene on first use and caches it; the result is null if none
        /// exists.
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

        /// <summary>
        /// The timing is fixed whether or not a card is drawn: 1 s after the player slot and 0.5 s
        /// after the banker slot, so the winner is declared 4.5 s after the start. The score text
        /// shows the running point from backendData at the card's index.
        /// </summary>
        IEnumerator anim()
        {
            for (int i = 0; i < 3; i++) {
                if (i < GameUI.PlayerCardIndexCOunt)
                {
                    instantiateObject(cardHolder, StartPosition, IntermediatePositionP[i], GameUI._GameUIInstance.playerCardParent[i],GameUI.PlayerCardIndex[i]);
                    GameUI._GameUIInstance.PlayerScore.SetActive(true);
                    GameUI._GameUIInstance.PlayerScoreText.enabled = true;
                    GameUI._GameUIInstance.PlayerScoreText.text = backendData.playerScore[i].ToString();
                }
                yield return new WaitForSeconds(1f);

                if (i < GameUI.BankerCardIndexCOunt)
                {
                    instantiateObject(cardHolder, StartPosition, IntermediatePositionB[i], GameUI._GameUIInstance.bankerCardParent[i],GameUI.BankerCardIndex[i]);
                    GameUI._GameUIInstance.BankerScore.SetActive(true);
                    GameUI._GameUIInstance.BankerScoreText.enabled = true;
                    GameUI._GameUIInstance.BankerScoreText.text = backendData.bankerScore[i].ToString();
                }
                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(0);
            WinnerStack._instanceWinnerStack.declareWinner(backendData.gameWin);

        }

        public void allocateCard()
        {
            StartCoroutine(anim());
        }

        /// <summary>
        /// The sprite is set on the template before cloning, so the clone carries it and the
        /// template keeps the last sprite used.
        /// </summary>
        public void instantiateObject(GameObject Obj, GameObject StartPosition,GameObject IntermediatePosition ,GameObject EndPosition, int spriteIndex)
        {
            Obj.GetComponent<Image>().sprite = CardsHandler.instance.getCardSprite(spriteIndex);
            GameObject newObj = Instantiate(Obj);
            newObj.transform.SetParent(EndPosition.transform, false);

            StartCoroutine(CardAnimaion(newObj, StartPosition.transform, IntermediatePosition.transform, EndPosition.transform, 0.5f));


        }

        /// <summary>
        /// Runs two legs of the given duration. The first goes from start to mid, with startScale
        /// to intermediateScaling and startAngle to intermediateAngle. The second goes from mid to
        /// the slot's position with the end values. The card sound plays between the legs only when
        /// a "sound" preference key exists.
        /// </summary>
        IEnumerator CardAnimaion(GameObject animObj, Transform startPos, Transform midPos, Transform endPos, float duration)
        {

            newPosObj = new Interpolate.Position(animObj.transform, startPos.position, midPos.position,
            duration, false, null);

            newScaleObj = new Interpolate.Scale(animObj.transform, startScale, intermediateScaling, duration, null);
            newEulerObj = new Interpolate.Eulers(animObj.transform, startAngle, intermediateAngle, duration, false);

            yield return new WaitForSeconds(duration);


            if (PlayerPrefs.HasKey("sound"))
            {
                AudioPlayer.PlaySFX("card_delt", 0f);
            }
            newPosObj = new Interpolate.Position(animObj.transform, midPos.position, endPos.position,
            duration, false, null);
            newScaleObj = new Interpolate.Scale(animObj.transform, intermediateScaling, endScale, duration, null);
            newEulerObj = new Interpolate.Eulers(animObj.transform, intermediateAngle, endAngle, duration, false);
            yield return new WaitForSeconds(duration);
        }
    }
}
