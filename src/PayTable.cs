/*
 * Fills a pay table from the slot machine's current theme. Each card with a positive id goes into
 * a new list item, while the wild, scatter and bonus cards go into fixed slots that are shown only
 * when the theme has them. Calling Populate again with the same theme does nothing, and a new
 * theme first clears the cards of the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayTable:MonoBehaviour
{
	public SlotMachine machine;
	SlotTheme loadedTheme;
	public UIList cardsList;
	public PayTableCard wildCard;
	public PayTableCard scatterCard;
	public PayTableCard bonusCard;
	public Image betLinesImage;

	public void Populate()
	{
		if(loadedTheme == machine.currentTheme)
			return;
		ClearLoadedTheme();
		loadedTheme = machine.currentTheme;
		
		for (int i = 0; i < loadedTheme.cards.Count; i++) 
		{
			if(loadedTheme.cards[i].id > 0)
			{
				PopulateCardInfo(loadedTheme.GetCard(loadedTheme.cards[i]).GetComponent<SlotCard>(), cardsList.AddNewItem().GetComponent<PayTableCard>());	
			}
			else
			if(loadedTheme.cards[i].id == GameStatics.WildCardID)
			{
				wildCard.gameObject.SetActive(true);
				PopulateCardInfo(loadedTheme.GetCard(GameStatics.WildCardID).GetComponent<SlotCard>(), wildCard);	
			}
			else
			if(loadedTheme.cards[i].id == GameStatics.ScatterCardID)
			{
				scatterCard.gameObject.SetActive(true);
				PopulateCardInfo(loadedTheme.GetCard(GameStatics.ScatterCardID).GetComponent<SlotCard>(), scatterCard);	
			}
			else
			if(loadedTheme.cards[i].id == GameStatics.BonusCardID)
			{
				bonusCard.gameObject.SetActive(true);
				PopulateCardInfo(loadedTheme.GetCard(GameStatics.BonusCardID).GetComponent<SlotCard>(), bonusCard);	
			}
		}

		betLinesImage.sprite = loadedTheme.betLinesSprite;
	}

	void PopulateCardInfo(SlotCard sc, PayTableCard ptc)
	{
		Transform t = sc.transform;
		t.SetParent(ptc.cardHolder);
		t.SetParent(ptc.cardHolder);
		t.localScale = Vector3.one;

		// Hides the card's background and puts it in state 0 before it is shown in the table.
		sc.background.SetActive(false);
		sc.SetState(0);

		t.localPosition = Vector3.zero;

		if(ptc.cardInfoText != null)
		{
			string s = string.Empty;
			bool f = true;

			if(sc.id > 0)
			{
				// Index 0 is skipped, and entry i is listed as a count of i + 1, so multipliers
				// {0, 0, 5, 20} give the lines "3  x  -  5" and "4  x  -  20".
				for (int i = 1; i <= sc.multipliers.Length - 1; i++) 
				{
					if(sc.multipliers[i] > 0)
					{
						if(f) f = false; else s += "\n";
						s += (i + 1) + "  x  -  " + sc.multipliers[i];
					}
				}

				ptc.cardInfoText.text = s;
			}
		}
	}

	public void ClearLoadedTheme()
	{
		cardsList.ClearItems();

		// Each special slot's holder must have a card as its first child, because that card is
		// returned to its theme pool before the slot is hidden.
		wildCard.cardHolder.GetChild(0).GetComponent<SlotCard>().Despawn();
		wildCard.gameObject.SetActive(false);		
		scatterCard.cardHolder.GetChild(0).GetComponent<SlotCard>().Despawn();
		scatterCard.gameObject.SetActive(false);		
		bonusCard.cardHolder.GetChild(0).GetComponent<SlotCard>().Despawn();
		bonusCard.gameObject.SetActive(false);
	}
}

public class PayTableCard : MonoBehaviour
{
	public Transform cardHolder;
	public Text cardInfoText;
}
