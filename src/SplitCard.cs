using UnityEngine;

public class SplitCard : MonoBehaviour
{
    private static SplitCard instance;

    public GameObject parent;

    public GameObject itself;
    public GameObject Pointer;
    public GameObject Bust;
    public GameObject WinAmt;
    public GameObject HouseWins;
    public GameObject Push;
    /// <summary>
    /// Looks up the first SplitCard in the scene when none is cached; returns null if there is
    /// none.
    /// </summary>
    public static SplitCard Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SplitCard>();
            }
            return instance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
