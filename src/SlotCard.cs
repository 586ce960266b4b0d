/*
 * Represents a slot symbol whose children after the first act as visual layers chosen by SetState,
 * while the first child serves as background when none is assigned. In state 1, each child named
 * Anim1 is also copied under bubbleParent, and those copies are destroyed on the next SetState
 * call. Clicks are reported through the static onOpened event, and Despawn hands the card back to
 * its theme's pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotCard:MonoBehaviour
{
    public anim AnimComponent;
    public RectTransform bubbleParent;
    Animator bubbleAnimator;
    public int id;
	public bool isrunning;
    public string key{get{return gameObject.name;}}
	public Transform position{get{return gameObject.transform;}}
	public SlotTheme theme;
    public GameObject background;
    public Image image;
    public GameObject anim;
    public GameObject RandomAnimation;
    public int[] multipliers = new int[4];
    public int serialCount = -1;
    // The copies of Anim1 the last SetState put under bubbleParent; the next SetState destroys them.
    List<GameObject> bubbles = new List<GameObject>();
    
    void OnEnable() 
    {
        if (background == null)
        {
            background = transform.GetChild(0).gameObject;
        }

        // Every enable resets the card to state 0.
        SetState(0);        
    }

    void OnClick()
    {
        if (onOpened != null)
        {
            onOpened(this);
        }
    }

    /// <summary>
    /// The event is static, so a single handler receives clicks from every card.
    /// </summary>
    public static event Action<SlotCard> onOpened;

    public void Despawn()
    {
        Debug.Log("despawn of slot cards");
        theme.pool.Despawn(transform);
    }

    public void SetState(int s)
    {
        List<GameObject> newBubbles = new List<GameObject>();
        foreach (GameObject b in bubbles) Destroy(b);

        int number = 0;
        Transform t;
        for (int i = 1; i < transform.childCount; i++)
        {
            
            GameObject bubble = null;
            if (gameObject.GetComponentInChildren <anim>() != null)
            {
                // For cards whose object name is one of these three, reaching an Anim1 or Anim2
                // child in state 1 enables the first anim component found among the children.
                if (key == "underwater" || key == "pirate" || key == "panda")
                {
                    if (transform.GetChild(i).gameObject.name == "Anim1" || transform.GetChild(i).gameObject.name == "Anim2")
                    {
                        if (s == 1)
                        {
                            AnimComponent = gameObject.GetComponentInChildren<anim>();
                            if (AnimComponent != null)
                            {
                                AnimComponent.enabled = true;
                            }
                          
                        }
                    }
                }
              
            }
            
            if (transform.GetChild(i).gameObject.name == "Anim1"&& s ==1)
            {
                bubble = Instantiate(transform.GetChild(i).gameObject);
                bubble.transform.SetParent(bubbleParent.transform);
                bubble.transform.localScale = transform.GetChild(i).gameObject.transform.localScale;
                bubble.transform.position = transform.GetChild(i).gameObject.transform.position;
                bubble.SetActive(false);
                newBubbles.Add(bubble);
            }
            if (s == 0)
            {

                transform.GetChild(i).gameObject.SetActive(true);
            }
            // Child i stays active only while i <= s + 1, so state 0 shows child 1 and state 1
            // shows children 1 and 2. Child 0 is never touched here.
            transform.GetChild(i).gameObject.SetActive(i <= s + 1);
            
            if (transform.GetChild(i).gameObject.name == "Anim1" && s==1)
            {

                // The copy follows the same visibility rule as the child it was made from.
                bubble.SetActive(i <= s + 1);

                // Once an Anim1 child is met in state 1, children 1 and 2 are switched off again,
                // overriding the rule above.
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(false);

                number = UnityEngine.Random.Range(0, newBubbles.Count);
                t = newBubbles[number].gameObject.transform;
            }
           
        }
        bubbles = newBubbles;
    }


}
