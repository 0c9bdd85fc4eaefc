using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets UI images from the sprites under Resources/Sprites.
/// </summary>
public static class ImageUtil
{
    const string SPRITE_FOLDER = "Sprites/";

    public static void SetSprite(Image image, string spriteName)
    {
        image.sprite = Resources.Load<Sprite>(SPRITE_FOLDER + spriteName);
    }
}
