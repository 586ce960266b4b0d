/*
 * Gives lazy access to a scene BetStorage, searching the scene while no instance is cached.
 */
using UnityEngine;

public class BetStorage : MonoBehaviour
{
    private static BetStorage instance;

    public static BetStorage Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<BetStorage>();

            return instance;
        }
    }
}
