/*
 * Requests the current balance for the logged-in user through SFSBlackJack when the scene starts,
 * and exposes a lazily found shared instance holding the userBalance label.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class UserDetails : MonoBehaviour {

	private static UserDetails instance = null;
	public static UserDetails Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(UserDetails)) as UserDetails;
			}

			return instance;
		}
	}

	public Text userBalance;

	// Use this for initialization
	void Start () {
		BlackJack.SFSBlackJack.Instance.showCurrentBalance(UserStatics.username.Value);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
