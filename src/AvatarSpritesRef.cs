/*
 * Asset that maps integer avatar ids to sprites. Both lookups scan collection in order and return
 * the first entry whose id matches, so with duplicate ids the later entries are never reached.
 * When nothing matches, GetAvatar returns null while GetSprite returns a shared 1x1 fallback
 * sprite that is built on first use.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "AvatarSprites" , menuName = "AvatarSpritesRef")]
public class AvatarSpritesRef : ScriptableObject
{

    public Avatar[] collection;


	[System.Serializable]
	public class Avatar
	{
		public int id;
		public Sprite sprite;
	}

	// === Public methods ==========
	public Avatar GetAvatar(int id)
	{
		for (int i = 0; i < collection.Length; i++) 
		{
			if (id.Equals(collection [i].id))
				return collection [i];
		}

		return null;
	}

	public Sprite GetSprite(int id)
	{
		for (int i = 0; i < collection.Length; i++) 
		{
			if (id.Equals(collection [i].id))
                return collection [i].sprite;
		}

        return transparentSprite;
	}

    // =================================



    private static Texture2D _emptyTexture;
    private static Sprite _transparentSprite;

    public static Sprite transparentSprite
    {
        get
        {
            // The texture and the sprite are built together once and then cached in static fields
            // shared by every asset of this type.
            if (_emptyTexture == null)
            {
                _emptyTexture = new Texture2D(1, 1);
                _emptyTexture.SetPixel(0, 0, Color.black.transparent());
                _emptyTexture.Apply();

                _transparentSprite = Sprite.Create(_emptyTexture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            }

            return _transparentSprite;
        }
    }


}
