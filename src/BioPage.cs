/*
 * Shows a character's bio text, picked by the endless-mode flag, and bio portrait;
 * CleanLoadedTextures frees the portrait texture again.
 */
using UnityEngine;

public class BioPage : TPBehavior
{
    [SerializeField] protected UILabel _biographyDisplay;
    [SerializeField] protected UI2DSprite _bioPortrait;

    public void SetContent(DataCharacterInfos infos)
    {
        _biographyDisplay.text = infos.GetBio(TPSingleton<Logic>.Get(false)._EndlessMode);
        _bioPortrait.sprite2D = infos._BioPortrait;
    }

    public void CleanLoadedTextures()
    {
        if (_bioPortrait.sprite2D != null)
        {
            Resources.UnloadAsset(_bioPortrait.sprite2D.texture);
            // Clearing the sprite makes a repeat call find null and do nothing.
            _bioPortrait.sprite2D = null;
        }
    }
}
