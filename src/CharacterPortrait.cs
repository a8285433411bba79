/*
 * Fills two sprites, a background and a foreground, with a character's small portrait images and
 * can switch them to a "dead" look. The sprite names come either from the character entity or from
 * a name-based pattern.
 */
using UnityEngine;

public class CharacterPortrait : TPBehavior
{
    [System.Serializable]
    public class CharacterPortraitDebug
    {

    }

    [SerializeField] protected UISprite _bgSprt;
    [SerializeField] protected UISprite _characterSprt;
    [SerializeField] protected Material _deadMaterial;
    [SerializeField] protected GameObject _deadDisplay;
    

    public CharacterPortraitDebug CustomDebug;

    public void SetContent(CharacterEntity character)
    {
        if (character == null)
        {
            // A null character leaves the sprites showing whatever they had before.
            return;
        }

        _bgSprt.spriteName = character._PortraitBgSmallSpriteName;
        _characterSprt.spriteName = character._PortraitFgSmallSpriteName;
    }

    public void SetContent(string characterName)
    {
        // Builds the sprite names from the layout's small size and back/front layers around the
        // character name.
        _bgSprt.spriteName = $"UI_CharacterPortrait_{UnitsLayout.PortraitSizes.Small}_{characterName}_{UnitsLayout.PortraitLayers.Back}";
        _characterSprt.spriteName = $"UI_CharacterPortrait_{UnitsLayout.PortraitSizes.Small}_{characterName}_{UnitsLayout.PortraitLayers.Front}";
    }

    public void SetDead(bool dead)
    {
        if (_deadDisplay != null)
        {
            _deadDisplay.SetActive(dead);
        }

        if (_deadMaterial != null)
        {
            // Nulling the material restores the sprite's default material. No change happens at
            // all if no dead material is assigned.
            _bgSprt.material = dead ? _deadMaterial : null;
            _characterSprt.material = dead ? _deadMaterial : null;
        }
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
