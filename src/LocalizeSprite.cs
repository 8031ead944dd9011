/*
 * Replaces this object's Image sprite in Start with the entry for Strings.curLang from an
 * inspector-filled dictionary, optionally resizing the Image to the sprite's native size.
 * Languages without an entry keep the original sprite.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RotaryHeart.Lib.SerializableDictionary;

public class LocalizeSprite : MonoBehaviour
{
    [Serializable]
    public class Language_Sprite_Dict : SerializableDictionaryBase<Strings.Language, Sprite> { }

    public Language_Sprite_Dict sprites;

    public bool setNativeSize;

    private void Start()
    {
        if (sprites.ContainsKey(Strings.curLang))
        {
            Image image = GetComponent<Image>();

            image.sprite = sprites[Strings.curLang];

            if (setNativeSize)
                image.SetNativeSize();
        }
    }
}
