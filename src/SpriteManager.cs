/*
 * Looks up avatar sprites by numeric string through a static reference to the last enabled
 * instance. A non-numeric or out-of-range index throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    private static SpriteManager instance;

    public List<Sprite> avatars = new List<Sprite>();

    private void OnEnable()
    {
        instance = this;
    }

    public static Sprite GetAvatarSprite(string avatarIndex)
    {
        return instance.avatars[int.Parse(avatarIndex)];
    }

}
